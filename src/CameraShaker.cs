using UnityEngine;

namespace Assets.Scripts.Extensions
{
    /// <summary>
    /// The finishing-move scene's camera shaker; the scene only holds a reference to it.
    /// </summary>
    public class CameraShaker : MonoBehaviour
    {
    }
}
