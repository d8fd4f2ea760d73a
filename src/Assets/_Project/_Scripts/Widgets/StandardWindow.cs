/*
 * Base for windows shown and hidden by activating their GameObject. Open and Close do nothing when
 * the window is already in that state, so onOpen and onClose fire only on real changes.
 */
using UnityEngine;
using UnityEngine.Events;

public class StandardWindow : MonoBehaviour {

    public bool windowOpend = false;

    public bool Unlocked = false;    

    public UnityEvent onOpen;
    public UnityEvent onClose;

    public virtual void Start() {
        // Starts from the object's actual active state.
        windowOpend = gameObject.activeSelf;
    }

    bool CheckUnlock() {
        return false;
    }

    public virtual void Open() {
        if(windowOpend) {
            return;
        }
        gameObject.SetActive(true);
        windowOpend = true;

        onOpen.Invoke();
    }

    public virtual void Close() {
        if(!windowOpend) {
            return;
        }
        gameObject.SetActive(false);
        windowOpend = false;

        onClose.Invoke();
    }
}
