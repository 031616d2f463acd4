/*
 * Opens the given URL through Application.OpenURL, for use as a UI callback.
 */
using UnityEngine;

namespace TowerDefense
{
    namespace UI
    {
        public class UrlOpen : MonoBehaviour
        {
            public void OpenUrl(string url)
            {
                Application.OpenURL(url);
            }
        }
    }
}
