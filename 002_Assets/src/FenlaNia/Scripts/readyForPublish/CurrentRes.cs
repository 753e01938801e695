/// <summary>
/// Static width and height integers shared across the whole program.
/// </summary>
public class CurrentRes
{
    public static int CURRENT_RES_WIDTH;
    public static int CURRENT_RES_HEIGHT;
}
