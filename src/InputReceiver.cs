/*
 * Routes primary mouse button input to registered receivers and gives each active touch a small
 * reusable index. InputManager keeps a single instance that InputReceiver objects add themselves
 * to, sorted so the lowest inputPriority is asked first. A press is offered as a tap until one
 * receiver accepts it, and then as a drag start; the receiver that accepts the drag start gets
 * every continue and end call until the next press. InputManager must have woken before any
 * receiver registers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static InputManager inst = null;

    private Dictionary<int, int> touchFingers;

    public List<InputReceiver> receiverList;
    private InputReceiver dragReceiver = null;

    public void Register(InputReceiver inputReceiver)
    {
        receiverList.Add(inputReceiver);

        // OrderBy is stable, so receivers with equal priority keep their registration order.
        receiverList = receiverList.OrderBy(o => o.inputPriority).ToList();
    }

    void Awake()
    {
        // First we check if there are any other instances conflicting
        if (inst != null)
        {
            // If that is the case, we destroy this instance
            Destroy(gameObject);
        }
        else
        {
            inst = this;
            touchFingers = new Dictionary<int, int>();
            dragReceiver = null;
        }
    }

    void Update()
    {
        foreach(Touch t in Input.touches)
        {
            if(t.phase == TouchPhase.Began)
            {
                // Gives the new finger the lowest index not held by another finger; with indices 0
                // and 2 in use, it gets 1.
                for(int i = 0; ; i++)
                {
                    if(!touchFingers.ContainsValue(i))
                    {
                        touchFingers[t.fingerId] = i;
                        break;
                    }
                }
                
            }
            else if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                StartCoroutine(Remove(t.fingerId));
            }
        }

        Vector2 pos = Input.mousePosition;

        if (Input.GetMouseButtonDown(0))
        {
            Tap(pos);
            DragStart(pos);
        }

        if (Input.GetMouseButton(0))
        {
            DragContinue(pos);
        }

        if (Input.GetMouseButtonUp(0))
        {
            DragEnd(pos, false);
        }

    }

    // Remove next frame (to prevent different TouchPhase get same finger index)
    IEnumerator Remove(int fingerId)
    {
        yield return null;
        touchFingers.Remove(fingerId);
    }

    /// <summary>
    /// Looks up by Unity fingerId and returns the assigned index, or -1 for a finger that is not
    /// currently tracked.
    /// </summary>
    public int GetFingerId(int i)
    {
        if(touchFingers.ContainsKey(i))
        {
            return touchFingers[i];
        }
        else
        {
            return -1;
        }
    }

    void Tap(Vector2 position)
    {
        foreach (InputReceiver iR in receiverList)
        {
            if (iR.Tap(position))
            {
                break;
            }
        }
    }

    void DragStart(Vector2 position)
    {
        // Cleared first so that a press no receiver accepts sends no drag calls to the previous
        // receiver.
        dragReceiver = null;
        foreach (InputReceiver iR in receiverList)
        {
            if (iR.DragStart(position))
            {
                dragReceiver = iR;
                break;
            }
        }
    }

    void DragContinue(Vector2 position)
    {
        if (dragReceiver)
        {
            dragReceiver.DragContinue(position);
        }
        
    }

    void DragEnd(Vector2 position, bool cancelled)
    {
        if (dragReceiver)
        {
            dragReceiver.DragEnd(position, cancelled);
        }
    }

}

public class InputReceiver : MonoBehaviour
{
    private InputManager inputManager;

    public int inputPriority;

    /// <summary>
    /// int.MinValue marks "keep the current inputPriority", so that value itself cannot be set
    /// through this parameter.
    /// </summary>
    public void RegisterWithInputManager(int setPriority = int.MinValue)
    {
        inputManager = InputManager.inst;
        if (!inputManager)
        {
            Debug.LogError("Unable to find InputManager Game Object");
        }
        else
        {
            if (setPriority != int.MinValue)
            {
                inputPriority = setPriority;
            }
            inputManager.Register(this);
        }
    }

    /// <summary>
    /// Overrides return true to consume the input; for Tap and DragStart a true result stops the
    /// manager from offering the input to later receivers.
    /// </summary>
    public virtual bool Tap(Vector2 position)
    {
        return false;
    }

    public virtual bool DragStart(Vector2 position)
    {
        return false;
    }

    public virtual bool DragContinue(Vector2 position)
    {
        return false;
    }

    public virtual bool DragEnd(Vector2 position, bool cancelled)
    {
        return false;
    }

}
