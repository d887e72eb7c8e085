/*
 * A quit confirmation: OnQuit ends the application, and OnCancel has the controller close the
 * popup.
 */
using UnityEngine;

namespace Hoops.UI
{
    public class QuitPopupUI : BaseUI
    {
        public void OnQuit()
        {
            Application.Quit();
        }

        public void OnCancel()
        {
            GetController().SetQuitPopup(false);
        }
    }
}
