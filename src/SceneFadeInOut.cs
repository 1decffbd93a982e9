using System.Collections;
using UnityEngine;

/// <summary>
/// The black curtain between plays. When a play ends it waits a moment, darkens the screen, raises
/// onFadeBlackEnd (the next play is set up behind it), clears and raises onFadeClearEnd. Its
/// PackedSprite shows the darkness as frames 0 (clear) to Frames - 1 (black), as the level bars do.
/// </summary>
public class SceneFadeInOut : MonoBehaviour
{
    public float WaitBeforeFade = 1f;
    public float FadeTime = 0.5f;
    public int Frames = 16;

    private PackedSprite curtain;

    public bool IsFading { get; private set; }

    public delegate void FadeHandler();
    public static event FadeHandler onFadeBlackEnd;
    public static event FadeHandler onFadeClearEnd;

    private void Start()
    {
        curtain = GetComponent<PackedSprite>();
        curtain.Hide(true);
        PlayDetector.onPlayEnd += HandleonPlayEnd;
    }

    private void OnDestroy()
    {
        PlayDetector.onPlayEnd -= HandleonPlayEnd;
    }

    void HandleonPlayEnd(bool scored)
    {
        IsFading = true;
        StartCoroutine(FadeInOut());
    }

    private IEnumerator FadeInOut()
    {
        yield return new WaitForSeconds(WaitBeforeFade);

        curtain.Hide(false);
        yield return StartCoroutine(Fade(0f, 1f));
        if (onFadeBlackEnd != null)
            onFadeBlackEnd();

        yield return StartCoroutine(Fade(1f, 0f));
        curtain.Hide(true);
        IsFading = false;
        if (onFadeClearEnd != null)
            onFadeClearEnd();
    }

    private IEnumerator Fade(float from, float to)
    {
        for (float time = 0f; time < FadeTime; time += Time.deltaTime)
        {
            curtain.PlayAnim(Mathf.RoundToInt(Mathf.Lerp(from, to, time / FadeTime) * (Frames - 1)));
            yield return null;
        }
        curtain.PlayAnim(Mathf.RoundToInt(to * (Frames - 1)));
    }
}
