/*
 * Runs endless or delayed show/hide coroutines on UI objects without needing a host in the scene.
 * Every public method calls Init first, which lazily creates one hidden host object that survives
 * scene loads and runs every coroutine. The coroutines flip each target's active flag on a timer,
 * and only the arrow sequence keeps a handle, so StopCol is the only way to stop one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FlickerTool
{
    /// <summary>
    /// Holds only the most recent UIArrowEffect coroutine, so starting a second one overwrites the
    /// first handle.
    /// </summary>
    static Coroutine col;

    /// <summary>
    /// Exists only so a component can be added to the hidden object to host coroutines.
    /// </summary>
    private class Hider : MonoBehaviour { }
    static Hider hider = null;
    static void Init()
    {
        if (hider == null)
        {
            var obj = new GameObject("hider");
            hider = obj.AddComponent<Hider>();
            // DontDestroyOnLoad keeps the running coroutines alive across scene loads, and
            // HideAndDontSave keeps the host out of the hierarchy and out of saved scenes.
            Object.DontDestroyOnLoad(obj);
            obj.hideFlags = HideFlags.HideAndDontSave;
        }
    }
    /// <summary>
    /// Reveals the four objects one at a time, then hides all of them together, so each cycle lasts
    /// 5 × f. With f = 0.2 they appear at 0.2, 0.4, 0.6 and 0.8 seconds and all vanish at 1.0.
    /// </summary>
    static IEnumerator _UIArrowEffect(MonoBehaviour obj1,MonoBehaviour obj2,MonoBehaviour obj3,MonoBehaviour obj4, float delayTime, float f)
    {
        yield return new WaitForSeconds(delayTime);
        while (true)
        {
            yield return new WaitForSeconds(f);
            obj1.gameObject.SetActive(true);

            yield return new WaitForSeconds(f);
            obj2.gameObject.SetActive(true);

            yield return new WaitForSeconds(f);
            obj3.gameObject.SetActive(true);
            
            yield return new WaitForSeconds(f);
            obj4.gameObject.SetActive(true);

            yield return new WaitForSeconds(f);
            obj1.gameObject.SetActive(false);
            obj2.gameObject.SetActive(false);
            obj3.gameObject.SetActive(false);
            obj4.gameObject.SetActive(false);
        }
    }

    static IEnumerator _Foo(MonoBehaviour obj, float repeatRate)
    {
        while (true)
        {
            // activeInHierarchy also reflects the parents, so an object under an inactive parent
            // is set active every time instead of being toggled.
            if (obj.gameObject.activeInHierarchy)
            {
                obj.gameObject.SetActive(false);
            }
            else
            {
                obj.gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(repeatRate);
        }
    }

    static IEnumerator _DelayFoo(MonoBehaviour obj, float delayTime, float repeatRate)
    {
        yield return new WaitForSeconds(delayTime);
        while (true)
        {
            try
            {
                if (obj.gameObject.activeInHierarchy)
                {
                    obj.gameObject.SetActive(false);
                }
                else
                {
                    obj.gameObject.SetActive(true);
                }
            }
            catch
            {
                // Any exception thrown while toggling ends the loop, for example when obj has been
                // destroyed.
                break;
            }
            yield return new WaitForSeconds(repeatRate);
        }
    }

    static IEnumerator _Delay(MonoBehaviour obj, float f)
    {
        yield return new WaitForSeconds(f);
        if (!obj.gameObject.activeInHierarchy)
        {
            obj.gameObject.SetActive(true);
        }
        else
        {
            obj.gameObject.SetActive(false);
        }
    }

    public static void Foo(MonoBehaviour obj, float f)
    {
        Init();
        hider.StartCoroutine(_Foo(obj, f));
    }
    public static void DelayFoo(MonoBehaviour obj,float delayTime, float repeatRate)
    {
        Init();
        hider.StartCoroutine(_DelayFoo(obj, delayTime, repeatRate));
    }
    
    public static void Delay(MonoBehaviour obj, float f)
    {
        Init();
        hider.StartCoroutine(_Delay(obj, f));
    }

    public static void UIArrowEffect(MonoBehaviour obj1, MonoBehaviour obj2, MonoBehaviour obj3, MonoBehaviour obj4, float delayTime, float f)
    {
        Init();
        col = hider.StartCoroutine(_UIArrowEffect(obj1, obj2, obj3, obj4,delayTime, f));
    }
    public static void StopCol()
    {
        hider.StopCoroutine(col);
    }
}
