using UnityEngine;

namespace Hoops.Game
{
    /// <summary>
    /// One track segment, centred between its endpoints and rotated to its slope by Lines.
    /// </summary>
    [RequireComponent(typeof(BoxCollider2D))]
    public class Line : MonoBehaviour
    {
        public void SetSize(float dx, float dy)
        {
            RectTransform rect = GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(Mathf.Sqrt(dx * dx + dy * dy), rect.sizeDelta.y);
            GetComponent<BoxCollider2D>().size = rect.sizeDelta;
        }
    }
}
