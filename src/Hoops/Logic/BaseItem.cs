/*
 * Abstract pickup: subclasses define its use effect, popup text and text color.
 */
using UnityEngine;

namespace Hoops.Logic
{
    public abstract class BaseItem : MonoBehaviour
    {
        public bool IsUsed { get; protected set; }
        public abstract void OnUse();
        public abstract string Text();
        public abstract Color TextColor();
    }
}
