/*
 * Holds one entry for the big-label priority list: a priority, the text and its color, all fixed
 * once the entry is built.
 */
using UnityEngine;

public class LabelsPriority
{
    /// <summary>
    /// Lower values come first because LabelController sorts the list ascending: counter 10, then
    /// combo 20, interaction 30 and low 40.
    /// </summary>
    public const int LABEL_PRIOTITY_TIME_CHALLENGE_COUNTER = 10;
    public const int LABEL_PRIOTITY_COMBO = 20;
    public const int LABEL_PRIOTITY_INTERACTION = 30;
    public const int LABEL_PRIOTITY_LOW = 40;
    private int priority;
    private string text;
    private Color color;
    /// <summary>
    /// This constructor sets the color to white.
    /// </summary>
    public LabelsPriority(int priority, string text)
    {
        this.priority = priority;
        this.text = text;
        this.color = Color.white;
    }
    public LabelsPriority(int priority, string text, Color color)
    {
        this.priority = priority;
        this.text = text;
        this.color = color;
    }


    public int Priority
    {
        get
        {
            return priority;
        }
    }

    public string Text
    {
        get
        {
            return text;
        }
    }

    public Color Color
    {
        get
        {
            return color;
        }
    }
}
