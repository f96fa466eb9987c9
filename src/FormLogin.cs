/*
 * Shows a small login dialog listing every Define.LoginIds value except None. OK stores the chosen
 * value in Define.LoginId and closes the dialog with DialogResult.OK; Cancel closes it with
 * DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace UnitedUI
{
    /// <summary>
    /// 로그인: the user picks one of Define.LoginIds
    /// </summary>
    class FormLogin : FormBase
    {
        ComboBox m_cbId;

        public FormLogin() : base("Login", 300, 70)
        {
            StartPosition = FormStartPosition.CenterScreen;
            AddLabel("ID");
            m_cbId = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 }, true);
            foreach (Define.LoginIds id in Enum.GetValues(typeof(Define.LoginIds)))
            {
                if (id != Define.LoginIds.None) m_cbId.Items.Add(id);
            }
            // DropDownList style blocks typed text, and index 0 is selected here, so SelectedItem
            // is always a listed id when OK casts it. With no id besides None, this line would
            // throw ArgumentOutOfRangeException.
            m_cbId.SelectedIndex = 0;
            AcceptButton = AddButton("OK", () => { Define.LoginId = (Define.LoginIds)m_cbId.SelectedItem; DialogResult = DialogResult.OK; });
            CancelButton = AddButton("Cancel", () => DialogResult = DialogResult.Cancel);
        }
    }
}
