// Stand-in for HighlightingSystem's Highlighter and its demo base classes HighlighterController / FlashingController.
// Written from the callers in src/ (PointPrefabs, Emphasis, ModelsManager), not from the published package.
// State only (flashing on/off, the two colours, the frequency); nothing is rendered.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        public bool flashing { get; private set; }
        public Color flashingColorMin { get; private set; }
        public Color flashingColorMax { get; private set; }
        public float flashingFreq { get; private set; }

        /// <summary>Flashes between color1 and color2, freq times a second.</summary>
        public void FlashingOn(Color color1, Color color2, float freq)
        {
            flashingColorMin = color1;
            flashingColorMax = color2;
            flashingFreq = freq;
            flashing = true;
        }

        /// <summary>Not called in src; the counterpart of FlashingOn for timed flashing (e.g. a 3 s route point flash).</summary>
        public void FlashingOff()
        {
            flashing = false;
        }
    }
}

/// <summary>Base of the code's highlight scripts (Emphasis): gets or adds the object's Highlighter in Start.</summary>
public class HighlighterController : MonoBehaviour
{
    protected HighlightingSystem.Highlighter h;

    protected virtual void Start()
    {
        h = GetComponent<HighlightingSystem.Highlighter>();
        if (h == null) h = gameObject.AddComponent<HighlightingSystem.Highlighter>();
    }
}

/// <summary>Added to every marker by PointPrefabs. Only gives the marker its Highlighter: a marker does not flash
/// by itself (PointPrefabs shows the hover thumbnail of markers that are not flashing).</summary>
public class FlashingController : HighlighterController
{
}
