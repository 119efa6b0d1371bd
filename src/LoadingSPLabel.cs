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
        // Clears the static even when a second instance is destroyed, leaving the first
        // unreachable.
        Instance = null;
    }
}
