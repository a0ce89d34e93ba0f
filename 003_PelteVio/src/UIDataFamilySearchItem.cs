/*
 * Public data holder derived from UIDateBase: image URLs, list index, house id, click and collect
 * flags, with a text summary.
 */
using UnityEngine;
using UnityEngine.UI;



public class UIDataFamilySearchItem : UIDateBase
{
    public string imageURL;
    public string defaultImageURL;
    public bool isCollect=false;
    public int  index;
    public string house_id;
    public bool isCanClicked;
    public int type = 2;
    /// <summary>
    /// Being lowercase, this is a separate method from object.ToString, so it runs only when called
    /// by name.
    /// </summary>
    public string toString(){
        return "house id: "+house_id+" ,type :"+ type+" , isCollect: "+isCollect;
    
    }
  
}
