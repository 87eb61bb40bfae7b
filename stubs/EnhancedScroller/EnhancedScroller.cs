// Stand-in for the EnhancedScroller asset (the game's customised copy): a drag that ends on a cell.
using System;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour
    {
        // The cell index the scroller settled on when the last drag ended.
        public int centerDestNumber;

        public event Action<int> DragEndEvent;

        // Host side: the player's drag ends with cell `index` in the centre.
        public void EndDrag(int index)
        {
            centerDestNumber = index;
            DragEndEvent?.Invoke(index);
        }
    }
}
