// Stands in for LeanTween: move and scale tweens run over the engine's frames by a hidden "~LeanTween" object.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The easing curves the game uses.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeOutSine,
    easeInOutCirc
}

/// <summary>
/// One running tween: a position or a scale going from its value at the start to a target.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal bool isScale;
    internal Vector3 from;
    internal Vector3 to;
    internal float time;
    internal float passed;
    internal LeanTweenType tweenType = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType)
    {
        tweenType = easeType;
        return this;
    }

    /// <summary>
    /// Moves the tween on by dt; true once it has reached its target.
    /// </summary>
    internal bool Step(float dt)
    {
        passed += dt;
        float t = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        Vector3 value = Vector3.Lerp(from, to, Ease(t));
        if (isScale)
        {
            target.transform.localScale = value;
        }
        else
        {
            target.transform.position = value;
        }
        return t >= 1f;
    }

    private float Ease(float t)
    {
        switch (tweenType)
        {
            case LeanTweenType.easeOutSine:
                return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInOutCirc:
                return t < 0.5f
                    ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f
                    : (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
            default:
                return t;
        }
    }
}

/// <summary>
/// Starts tweens; the first one creates the hidden object whose Update runs them all each frame
/// by the scaled frame time. A tween whose object is destroyed is dropped.
/// </summary>
public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> Tweens = new List<LTDescr>();
    private static LeanTween _driver;

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr { target = gameObject, from = gameObject.transform.position, to = to, time = time });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr { target = gameObject, isScale = true, from = gameObject.transform.localScale, to = to, time = time });
    }

    private static LTDescr Add(LTDescr tween)
    {
        if (_driver == null)
        {
            _driver = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        Tweens.Add(tween);
        return tween;
    }

    private void Update()
    {
        foreach (LTDescr tween in Tweens.ToArray())
        {
            if (tween.target == null || tween.Step(Time.deltaTime))
            {
                Tweens.Remove(tween);
            }
        }
    }
}
