// Stand-ins for the building kit's scripts (not its code): build mode is on while BuildManager is enabled.
using UnityEngine;

public class BuildManager : MonoBehaviour { }

public class BuildMode : MonoBehaviour
{
    /// <summary>The panel of piece types.</summary>
    public GameObject Types;
    /// <summary>The piece that is being placed and not yet set down.</summary>
    public GameObject CurrentInstance;

    public void btn_show_types2() { Types.SetActive(true); }
}
