using Assets.Scripts.Tools.Log;
using UnityEngine;

public class LoadingSPLabel : MonoBehaviour
{
    public static LoadingSPLabel Instance;

    void Awake()
    {
        // The first instance wins; later ones never replace it.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void OnDestroy()
    {
        // Only the instance held by the static clears it.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
