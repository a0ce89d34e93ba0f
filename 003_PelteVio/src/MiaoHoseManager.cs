/*
 * Tracks which placement targets are selected through the static select and deselect events. When
 * the Delete key is released, it removes every selected object from HouseDesignManager's product
 * dictionary and destroys it.
 */
using UnityEngine;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;

public class MiaoHoseManager : MonoBehaviour
{
    /// <summary>
    /// Filled and emptied only by the two event handlers and the delete loop.
    /// </summary>
    private System.Collections.Generic.List<Target_UnityBoxCollider> selected = new System.Collections.Generic.List<Target_UnityBoxCollider>();

    void Start()
    {
        // Subscribed in Start, so selections made before this component starts are not tracked.
        Target_UnityBoxCollider.OnAnySelectedEvent += Target_UnityBoxCollider_OnAnySelectedEvent;
        Target_UnityBoxCollider.OnAnyDeSelectedEvent += Target_UnityBoxCollider_OnAnyDeSelectedEvent;

        ElraNix.HouseDesignManager.instance.OnLoadSceneEvent += Instance_OnLoadSceneEvent;
    }

    void Instance_OnLoadSceneEvent(object sender, System.EventArgs e)
    {
    }

    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Delete))
        {
            try
            {
                // A copy is iterated so entries can be removed from selected inside the loop; an
                // exception stops the remaining deletions and is logged.
                foreach (Target_UnityBoxCollider target in selected.ToArray())
                {
                    target.IsSelected = false;
                    ElraNix.HouseDesignManager.instance.removeProductInstanceFromDict(target.gameObject, null);
                    Debug.Log("Try to destroy: " + target.gameObject.name);
                    selected.Remove(target);
                    Object.Destroy(target.gameObject);
                }

            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.ToString());
            }
        }
    }

    void Target_UnityBoxCollider_OnAnySelectedEvent(object sender, Target_UnityBoxCollider.SelecteEventArgs e)
    {
        selected.Add(e.selected);
    }

    void Target_UnityBoxCollider_OnAnyDeSelectedEvent(object sender, Target_UnityBoxCollider.SelecteEventArgs e)
    {
        selected.Remove(e.selected);
    }

}
