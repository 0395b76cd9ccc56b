// Stand-ins for the FPS kit's scripts (not its code): only the members that the game reads and writes.
using UnityEngine;

public class FPSInputControllerMobile : MonoBehaviour { }

public class FPSController : MonoBehaviour { }

public class Gun : MonoBehaviour
{
    public int AmmoPack;
    public int ClipSize = 30;
}

public class DamageManager : MonoBehaviour
{
    public int hp = 100;
    public int hp0 = 100;
}

public class ScoreManager : MonoBehaviour
{
    public float lastestDistance;
}
