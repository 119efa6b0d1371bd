namespace Assets.Scripts.Tools
{
	/// <summary>
	/// An object that a pool hands out and takes back.
	/// </summary>
	public interface IPoolable
	{
		void OnGetFromPool();
		void OnPutToPool();
	}
}
