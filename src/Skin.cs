/// <summary>
/// A ball colour (#RRGGBB) and the total score the player needs to choose it.
/// </summary>
public class Skin
{
    private string color;
    private int needScore;

    public Skin(string color, int needScore)
    {
        this.color = color;
        this.needScore = needScore;
    }

    public string GetColor()
    {
        return color;
    }

    public int GetNeedScore()
    {
        return needScore;
    }
}
