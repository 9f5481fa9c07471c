// Stand-in for the AntialiasingAsPostEffect image effect (a camera component that does nothing here).
using UnityEngine;

public class AntialiasingAsPostEffect : MonoBehaviour {
}
