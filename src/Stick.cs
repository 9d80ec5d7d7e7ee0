using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick: a drag sets its input to the pointer's offset from the stick, up to length 1;
/// release recentres it.
/// </summary>
public class Stick : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    private Vector2 input;

    public void OnDrag(PointerEventData eventData)
    {
        RectTransform rect = GetComponent<RectTransform>();
        // Half the stick's width is full deflection.
        input = (eventData.position - (Vector2)rect.position) / (rect.sizeDelta.x / 2);
        if (input.magnitude > 1)
        {
            input = input.normalized;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
    }

    public float Horizontal()
    {
        return input.x;
    }

    public float Vertical()
    {
        return input.y;
    }
}
