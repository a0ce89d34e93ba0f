/*
 * Shows a furniture info popup from one of three prefabs, one per corner placement, at a global
 * position. The position is applied on creation and again twice through a coroutine.
 */
using TorlaDex;
using TorlaDex.Components;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GalbeZo.UIView
{
    public class mui_furniture_infoview : MonoBehaviour
    {
        public mui_myfavorites_furniture_infoview content;
        /// <summary>
        /// The three factories differ only in prefab path; each sets the position at once and then
        /// calls SetGlobalPosition.
        /// </summary>
        public static mui_furniture_infoview ShowLeftDown(Vector2 pov)
        {
            var prefab = Resources.Load<mui_furniture_infoview>("UIView/furniture_info_view_left_down");
            var view = Instantiate(prefab);
            view.content.GlobalPosition=pov;
            view.SetGlobalPosition(pov);
            return view;
        }

        public static mui_furniture_infoview ShowRightDown(Vector2 pov)
        {
            var prefab = Resources.Load<mui_furniture_infoview>("UIView/furniture_info_view_right_down");
            var view = Instantiate(prefab);
            view.content.GlobalPosition = pov;
            view.SetGlobalPosition(pov);
            return view;
        }
        public static mui_furniture_infoview ShowRightUp(Vector2 pov)
        {
            var prefab = Resources.Load<mui_furniture_infoview>("UIView/furniture_info_view_right_up");
            var view = Instantiate(prefab);
            view.content.GlobalPosition = pov;
            view.SetGlobalPosition(pov);
            return view;
        }




        /// <summary>
        /// Reapplies the same position after 0.1 and 0.2 seconds, so any change made to the
        /// content's position during that time is overwritten.
        /// </summary>
        System.Collections.IEnumerator _SetGlobalPosition(Vector2 pov)
        {
            yield return new WaitForSeconds(0.1f);
            content.GlobalPosition = pov;
            yield return new WaitForSeconds(0.1f);
            content.GlobalPosition = pov;
        }
        public void SetGlobalPosition(Vector2 pov)
        {
            StartCoroutine(_SetGlobalPosition(pov));

        }



        IEnumerator loginfos()
        {
            yield return new WaitForSeconds(1.0f);;
        }

        private void Start()
        {
            StartCoroutine(loginfos());
        }
        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
