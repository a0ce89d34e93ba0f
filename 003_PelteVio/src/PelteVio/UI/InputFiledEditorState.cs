/*
 * Swaps a group of display objects for a group of edit objects so that a shown value can be typed
 * in. StartEditor copies the result text, without its unit suffix, into the input field, hides the
 * display objects, shows the edit objects and focuses the field. The field's end-edit event calls
 * QuitEditor, which reverses the swap. Both methods stop before any swap when the input field, the
 * result text or either list is missing or empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.UI
{
    // 使用默认控件替换组件的state 来突出显示编辑模式 
    // 当处于编辑状态时，其他UI无效，当处于非编辑状态时，编辑UI无效
    public class InputFiledEditorState : MonoBehaviour
    {
        [SerializeField] List<GameObject> m_pBeforeEditorUIObject;
        [SerializeField] List<GameObject> m_pEditorUIObject;
        [SerializeField] Button m_pEditorButton;
        [SerializeField] InputField m_pInputField;
        [SerializeField] Text m_pResultText;
        /// <summary>
        /// Unit suffix removed before editing, so "12.5㎡" becomes "12.5" in the field.
        /// </summary>
        [SerializeField] string m_sReplaceStr = "㎡";

        public void Start()
        {
            // Null checks let the component run with unassigned references.
            if (m_pEditorButton != null)
            {
                m_pEditorButton.onClick.AddListener(StartEditor);
            }
            if (m_pInputField != null)
            {
                m_pInputField.onEndEdit.AddListener(QuitEditor);
            }
        }

        public void StartEditor()
        {
            if (m_pInputField != null && m_pResultText != null)
            {
                m_pInputField.text = m_pResultText.text.Replace(m_sReplaceStr, string.Empty);
            }
            else
            {
                return;
            }

            // The input text has already been copied at this point, even if an empty list stops
            // the swap.
            if (m_pBeforeEditorUIObject == null)
            {
                return;
            }

            if (m_pBeforeEditorUIObject.Count == 0)
            {
                return;
            }

            if (m_pEditorUIObject == null)
            {
                return;
            }

            if (m_pEditorUIObject.Count == 0)
            {
                return;
            }

            int count = m_pBeforeEditorUIObject.Count;
            for(int i = 0; i < count; i++)
            {
                // Each list entry must be assigned, or SetActive throws partway through the loop.
                m_pBeforeEditorUIObject[i].SetActive(false);
            }
            count = m_pEditorUIObject.Count;
            for (int i = 0; i < count; i++)
            {
                m_pEditorUIObject[i].SetActive(true);
            }

            // Focuses the field so typing starts at once; leaving the field or submitting fires
            // onEndEdit.
            m_pInputField.Select();
        }

        /// <summary>
        /// The default argument lets QuitEditor be called without arguments, and onEndEdit passes
        /// the final text as str.
        /// </summary>
        public void QuitEditor(string str = "")
        {
            if (m_pInputField != null && m_pResultText != null)
            {
            }
            else
            {
                return;
            }

            if (m_pBeforeEditorUIObject == null)
            {
                return;
            }

            if (m_pBeforeEditorUIObject.Count == 0)
            {
                return;
            }

            if (m_pEditorUIObject == null)
            {
                return;
            }

            if (m_pEditorUIObject.Count == 0)
            {
                return;
            }

            // Edit objects are hidden before the display objects are shown, which reverses the
            // order used by StartEditor.
            int count = m_pEditorUIObject.Count;
            for (int i = 0; i < count; i++)
            {
                m_pEditorUIObject[i].SetActive(false);
            }

            count = m_pBeforeEditorUIObject.Count;
            for (int i = 0; i < count; i++)
            {
                m_pBeforeEditorUIObject[i].SetActive(true);
            }
        }
    }
}
