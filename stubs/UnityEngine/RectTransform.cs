// Stand-in for UnityEngine.RectTransform: a UI Transform; only anchoredPosition is kept (no layout).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }

        internal override void CopyLocal(Transform other)
        {
            base.CopyLocal(other);
            if (other is RectTransform rect)
            {
                anchoredPosition = rect.anchoredPosition;
            }
        }
    }
}
