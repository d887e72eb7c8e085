/*
 * A message panel: Setup sets its text, and OnClose has the controller hide it.
 */
using UnityEngine.UI;

namespace Hoops.UI
{
    public class PopupUI : BaseUI
    {
        public Text DescText;

        public void Setup(string text)
        {
            DescText.text = text;
        }

        public void OnClose()
        {
            GetController().SetPopupUI(false);
        }
    }
}
