/// <summary>
/// Holds the text placed before and after the score in showResult's result line.
/// </summary>
public class lang
{

    public string you_scored = "You scored ";
    public string points = " points!";

}
