/*
 * Holds shared settings as public static fields. Only cardWidth, HQCardSpawnInterval and useTouch
 * have initial values; the rest start at zero.
 */
using UnityEngine;

public class GameplayController : MonoBehaviour {
    public static int handSize;
    public static int totalTileAmount;
    public static float inradius;
    public static float spaceBetweenTilesHorizontal;
    public static float spaceBetweenTilesVertical;
    public static float cardWidth = 106f;
    public static int HQCardSpawnInterval = 4;
    public static bool useTouch = true;
}
