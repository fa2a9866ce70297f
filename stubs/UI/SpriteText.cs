// Stand-in for the UI toolkit's text sprite (SpriteText). Nothing is drawn: it keeps its text,
// colour, font and layout settings, and lays the text out into lines as the toolkit would, with a
// fixed character width: every visible character is CharacterWidth * characterSize wide, and
// colour tags ("[#RRGGBB]", "[#RRGGBBAA]") take no width.
using System.Text.RegularExpressions;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    /// <summary>Width of one character, in units of characterSize.</summary>
    public const float CharacterWidth = 0.5f;

    static readonly Regex s_colorTag = new Regex(@"\[#[0-9A-Fa-f]{6}([0-9A-Fa-f]{2})?\]");

    string m_text = "";

    public bool multiline = true;
    /// <summary>Lines wrap at this width when multiline is set; 0 means no wrapping.</summary>
    public float maxWidth;
    /// <summary>Height of a line of characters, in world units.</summary>
    public float characterSize = 1f;
    public float lineSpacing = 1f;
    public Color color = Color.white;
    public TextAsset font;
    public Material fontMaterial;

    /// <summary>The shown string; Text and text are the same value.</summary>
    public string Text { get { return m_text; } set { m_text = value ?? ""; } }
    public string text { get { return m_text; } set { Text = value; } }

    public void SetColor(Color c) { color = c; }
    public void SetFont(TextAsset newFont, Material fontMaterial) { font = newFont; this.fontMaterial = fontMaterial; }

    /// <summary>The lines the text takes: one per '\n'-separated line, more where words wrap at maxWidth.</summary>
    public int GetDisplayLineCount()
    {
        if (m_text.Length == 0) return 0;
        bool wrap = multiline && maxWidth > 0f;
        int perLine = Mathf.Max(1, Mathf.FloorToInt(maxWidth / (CharacterWidth * characterSize) + 1e-4f));
        int lines = 0;
        foreach (string line in s_colorTag.Replace(m_text, "").Split('\n'))
            lines += wrap ? WrappedLines(line.TrimEnd('\r'), perLine) : 1;
        return lines;
    }

    /// <summary>Greedy word wrap of one line at perLine characters; a word longer than a line is broken.</summary>
    static int WrappedLines(string line, int perLine)
    {
        int lines = 0, used = 0;
        foreach (string word in line.Split(' '))
        {
            int w = word.Length;
            if (used > 0 && used + 1 + w <= perLine) { used += 1 + w; continue; }
            if (used > 0) lines++;
            for (; w > perLine; w -= perLine) lines++;
            used = w;
        }
        return lines + 1;
    }

    /// <summary>Height of the laid-out text, in world units before scaling.</summary>
    internal float LayoutHeight { get { return GetDisplayLineCount() * characterSize * lineSpacing; } }
}
