// Stand-ins for Unity's Standard Assets character scripts (not their code): the game only switches them on and off.
using UnityEngine;

public class CharacterMotor : MonoBehaviour { }

public class FPSInputController : MonoBehaviour { }
