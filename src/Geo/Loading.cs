/*
 * Starts scene loading as soon as this object's Start runs.
 */
using UnityEngine;

namespace Geo
{
    public class Loading : MonoBehaviour
    {
        private void Start()
        {
            Scene.StartLoading();
        }
    }
}
