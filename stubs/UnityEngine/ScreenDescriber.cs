// Part of the stand-in for Unity's engine: the renderer, which describes the screen as lines of text instead of pixels.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>Lists active texts ("name: text") and then visible sprites ("name [sprite] at x,y" in screen pixels).</summary>
    internal static class ScreenDescriber
    {
        internal static List<string> Describe()
        {
            var lines = new List<string>();
            var sprites = new List<SpriteRenderer>();
            Camera camera = null;
            foreach (GameObject go in World.Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                {
                    string text = null;
                    if (c is Text t && t.enabled) text = t.text;
                    else if (c is TextMesh m) text = m.text;
                    else if (c is SpriteRenderer r) sprites.Add(r);
                    else if (c is Camera cam && cam.enabled && camera == null) camera = cam;
                    if (!string.IsNullOrEmpty(text)) lines.Add(go.name + ": " + text.Replace("\r", "").Replace("\n", "\\n"));
                }
            }
            foreach (SpriteRenderer r in sprites)
            {
                Vector3 scale = r.transform.lossyScale;
                if (!r.enabled || r.sprite == null || r.color.a <= 0f || scale.x == 0f || scale.y == 0f) continue;
                Vector3 p = r.transform.position;
                if (camera != null) p = camera.WorldToScreenPoint(p);
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0} [{1}] at {2},{3}",
                    r.gameObject.name, r.sprite.name, Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y)));
            }
            return lines;
        }
    }
}
