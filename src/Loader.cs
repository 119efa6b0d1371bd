/*
 * Spinner that rotates its child sprite in steps while active. The Animate coroutine is started by
 * name in OnEnable and stopped by name in OnDisable, so turning the object on or off through
 * Enabled starts or stops the spinning.
 */
using System.Collections;
using UnityEngine;

public class Loader : MonoBehaviour
{
    public int SpriteCount = 12;

    private UISprite _sprite;
    private int _step;
    private bool _animating;

    private const string AnimateName = "Animate";

    void Start()
    {
        transform.ChangeLabelFont();
    }

    void Awake()
    {
        // Takes the first UISprite in the children, which Animate rotates.
        _sprite = transform.GetComponentInChildren<UISprite>();
    }

    void OnEnable()
    {
        if (Enabled)
        {
            StartCoroutine(AnimateName);
        }
    }

    void OnDisable()
    {
        StopCoroutine(AnimateName);
    }

    public bool Enabled
    {
        get { return gameObject.activeSelf; }
        set
        {
            gameObject.SetActive(value);

            if (value)
            {
                if (Enabled) return;

                StartCoroutine(AnimateName);
            }
            else
            {
                StopCoroutine(AnimateName);
            }
        }
    }

    private IEnumerator Animate()
    {
        // Degrees per step use integer division: the default 12 gives 30, so the rotations run 0,
        // -30 up to -330 and then repeat. SpriteCount must be above zero.
        var stepDegree = 360 / SpriteCount;
        while (true)
        {
            this._sprite.transform.localRotation = Quaternion.Euler(0, 0, -(this._step++ * stepDegree));

            // Wraps after SpriteCount frames so _step stays between 0 and SpriteCount - 1.
            if (_step > SpriteCount - 1)
            {
                _step = 0;
            }

            // Each step lasts 0.1 s, so with 12 steps a full turn takes 1.2 s.
            yield return new WaitForSeconds(0.1f);
        }
    }
}
