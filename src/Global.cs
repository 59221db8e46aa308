/*
    BW - Был ли активирован ключ главного босса

    DeathReason - причина смерти

    CameraType - тип трясучки камеры
    CameraCounter - время трясучки камеры (0 - без дрожания)
    CameraShakeIntensivity - интенсивность дрожания
 */

public class Global
{
    public static float x = 0;
    public static float y = 0;
    public static bool BW = false;
    /// <summary>
    /// Set on death by the player controller or the deadly lever; it freezes the camera and makes
    /// the player controller show DeathReason.
    /// </summary>
    public static bool Death = false;
    public static string DeathReason = "";
    public static int CameraType = 0;
    public static float CameraCounter = 0;
    public static float CameraShakeIntensivity = 0;
    /// <summary>
    /// Seconds the camera keeps its black overlay on; the hint switch sets 0.25.
    /// </summary>
    public static float BlackImageCounter = 0;
    public static bool BossRoom = false;
    public static bool FirstBossDeath = false;
    public static int Floor = 9;
    public static int FloorDefault = 9;
    /// <summary>
    /// Figure indices 0 to 4 set by the hint switch; the puzzle switch holding hintFigure wins, the
    /// one holding hintAntiFigure kills.
    /// </summary>
    public static int hintFigure = 0;
    public static int hintAntiFigure = 0;
    public static string hintColor = null;
    /// <summary>
    /// Figure chosen by each puzzle switch, indexed by switchId 0 to 4.
    /// </summary>
    public static int[] puzzleSwitch = new int[5];
    public static int badPuzzleSwitch = 0;
    public static bool PuzzleSuccess = false;

    public static bool HasFlamethrower = true;
    public static bool InteractObject = false;

    public static float music = 1;
    public static float sound;
    public static float mastervolume;

    public static int location;
    public static int health;
}
