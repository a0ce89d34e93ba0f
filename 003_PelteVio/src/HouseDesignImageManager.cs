/*
 * Listens, while enabled in the scene, for the RemoveEffectImage event whose payload is an image
 * id. Start registers the handler and OnDestroy unregisters it. The handler removes the matching
 * JsonImage from HouseDesignManager.instance.JsonImageList, asks the server on a Loom background
 * thread to delete the photo, and posts a success or failure prompt back to the main thread.
 */
using UnityEngine;
using PelteVio;
using MelviVex;
using MelviVex._jsonData;
using ElraNix;

public class HouseDesignImageManager : MonoBehaviour
{

    void Start()
    {
        PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.RemoveEffectImage, OnRemoveEffectImage);
    }

    public void OnDestroy()
    {
        PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.RemoveEffectImage, OnRemoveEffectImage);
    }

    public void OnRemoveEffectImage(object _obj)
    {
        Debug.Log("Receive RemoveEffectImage Event!");
        
        if(_obj == null){
            return;
        }

        // A non-string payload makes this cast throw.
        string id = (string)_obj;
        JsonImage _ji = null;
        if(ElraNix.HouseDesignManager.instance.JsonImageList != null){
            // Stops at the first match; the break also matters because RemoveAt shifts later items
            // while count stays cached.
            for(int i = 0, count = ElraNix.HouseDesignManager.instance.JsonImageList.Count; i < count; i++){
                if(id.Equals(ElraNix.HouseDesignManager.instance.JsonImageList[i].id)){
                    _ji = ElraNix.HouseDesignManager.instance.JsonImageList[i];
                    // The image leaves the local list before the server call, so a failed delete
                    // does not put it back.
                    ElraNix.HouseDesignManager.instance.JsonImageList.RemoveAt(i);
                    break;
                }
            }
        }

        if(_ji != null){
            Debug.Log("删除图片 id: " + _ji.id);
            // The blocking delete runs off the main thread; prompts are queued back because Unity
            // UI calls belong on the main thread.
            Loom.RunAsync(() =>{
                // Uses the current design's sample house id, read when the background task runs.
                bool result = MelviVex.AutoInterface.DeleteSampleHousePhoto(ElraNix.HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse.id, _ji);
                if(result){
                    Loom.QueueOnMainThread(() => {GalbeZo.Api.PromptBoxView_Show("删除成功！", 2f, null); });
                }else{
                    Loom.QueueOnMainThread(() => {GalbeZo.Api.PromptBoxView_Show("Oops,删除失败，请等会再尝试！", 2f, null); });
                }
            });
        }else{
            Debug.LogError("删除的的图片为 null");
        }
    }
}
