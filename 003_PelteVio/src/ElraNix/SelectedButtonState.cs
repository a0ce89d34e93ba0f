/*
 * Recolours a set of Text and Image components between selected and unselected colours set in the
 * inspector, and remembers the last state applied. setSelectedState, from the UISelectedState
 * base, picks Select or UnSelected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{

    public class SelectedButtonState : UISelectedState
    {
        [SerializeField]
        private List<Text> m_TextList;
        [SerializeField]
        private List<Image> m_ImageList;

        //被选中后文字的颜色
        [SerializeField]
        private Color m_TextSelectedColor;

        //未被选中后文字的颜色
        [SerializeField]
        private Color m_TextUnSelectedColor;

        //被选中后Image的颜色
        [SerializeField]
        private Color m_ImageSelectedColor;

        //未被选中后Image的颜色
        [SerializeField]
        private Color m_ImageUnSelectedColor;

        /// <summary>
        /// Reflects the last call to Select or UnSelected and is read back through SelectedState;
        /// it starts false without any colours being applied.
        /// </summary>
        private bool mIsSelected = false;

        public override void setSelectedState(bool isSelected)
        {
            if (isSelected)
            {
                Select();
            }
            else
            {
                UnSelected();
            }
        }


        /// <summary>
        /// Both lists must be assigned; empty lists are fine and just set the flag. Texts and
        /// images use separate colour fields, so they can differ.
        /// </summary>
        public void Select()
        {
            int _TextCount = m_TextList.Count;

            for (int i = 0; i < _TextCount; i++)
            {
                m_TextList[i].color = m_TextSelectedColor;
            }

            _TextCount = m_ImageList.Count;

            for (int i = 0; i < _TextCount; i++)
            {
                m_ImageList[i].color = m_ImageSelectedColor;
            }

            mIsSelected = true;

        }

        /// <summary>
        /// Mirror of Select with the unselected colours.
        /// </summary>
        public void UnSelected()
        {
            int _TextCount = m_TextList.Count;

            for (int i = 0; i < _TextCount; i++)
            {
                m_TextList[i].color = m_TextUnSelectedColor;
            }

            _TextCount = m_ImageList.Count;

            for (int i = 0; i < _TextCount; i++)
            {
                m_ImageList[i].color = m_ImageUnSelectedColor;
            }

            mIsSelected = false;
        }

        public bool SelectedState()
        {
            return mIsSelected;
        }
    }
}
