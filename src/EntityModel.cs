using UnityEngine;

/// <summary>
/// The visible model of an entity.
/// </summary>
public class EntityModel : MonoBehaviour
{
	/// <summary>
	/// The light of the block where the model stands.
	/// </summary>
	public int GetLight()
	{
		var position = transform.localPosition;
		var data = Entity.Map.GetBlockData(Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), Mathf.FloorToInt(position.z));
		return Mathf.Max(data.SkyLight + SunLightController.CurrentLightLevelOffset, data.BlockLight);
	}
}
