// Stand-in for iTween's camera fade: a fade is rendering, so it only prints the fade it would draw.
public class iTween
{
    public static void CameraFadeAdd() { }

    public static void CameraFadeFrom(float amount, float time) => System.Console.WriteLine($"camera fades in from alpha {amount} over {time} s");
}
