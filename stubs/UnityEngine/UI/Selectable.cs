// Stand-in for UnityEngine.UI.Selectable and SpriteState (Unity uGUI): interactable (with the canvas groups above) and selection on pointer down; transitions are not drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [field: SerializeField] public bool interactable { get; set; } = true;
        [field: SerializeField] public SpriteState spriteState { get; set; }

        public virtual bool IsInteractable() { return interactable && CanvasGroup.Allows(transform, g => g.interactable); }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsInteractable()) EventSystem.current.currentSelectedGameObject = gameObject;
        }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public struct SpriteState { }
}
