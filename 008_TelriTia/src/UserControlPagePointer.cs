/*
 * Handles mouse interaction on an album page: a press picks the frame under the cursor and chooses
 * a move, resize or border-move mode, then selects that frame and shows its resizing adorner.
 * While the page holds mouse capture, mouse moves drag the page's selection or move a resize
 * handle, and release finishes the operation and sets the hover cursor again. HelperFunctions
 * spreads selection changes across the page and the other pages in its Pages list. The adorner
 * list is static, so every pointer instance shares it. The calls must run in order: OnMouseDown
 * captures the mouse, OnMouseMove acts only while it is captured, and OnMouseUp releases it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Threading;

namespace TelriTia
{
    /// <summary>
    /// Static helpers for the pointer: cursor choices and selection changes over a page's Cadres
    /// and, through Pages, over the other pages listed there.
    /// </summary>
    static class HelperFunctions
        {

            // get default Cursor for object
            public static Cursor DefaultCursor
            {
                get
                {
                    return Cursors.Arrow;
                }
            }

            public static Cursor OpenHandCursor
            {
                get
                {
                    // The hand cursors come from App, so all pages use the same cursor instances.
                    return App.OpenHandCursor;
                }
            }

            public static Cursor ClosedHandCursor
            {
                get
                {
                    return App.ClosedHandCursor;
                }
            }

            /// <summary>
            /// select all selectable objects in list
            /// </summary>
            public static void SelectAll(UCPageAlbum pageAlbum)
            {
                for (int i = 0; i < pageAlbum.Cadres.Count; ++i)
                {
                    pageAlbum.Cadres[i].IsSelected = true;
                }
            }

            /// <summary>
            /// unselect all selectable objects in list
            /// </summary>
            public static void UnselectAll(UCPageAlbum pageAlbum)
            {
                // Clears the page's own frames first and then the frames of every UCPageAlbum in
                // Pages, so a click clears selection on the other pages as well.
                for (int i = 0; i < pageAlbum.Cadres.Count; ++i)
                {
                    pageAlbum.Cadres[i].IsSelected = false;
                }

                // When Pages is null the page stands alone, and only its own frames are cleared.
                if (pageAlbum.Pages != null)
                {
                    foreach (UserControl uc in pageAlbum.Pages)
                    {
                        if (uc is UCPageAlbum)
                        {
                            UCPageAlbum page = uc as UCPageAlbum;
                            for (int i = 0; i < page.Cadres.Count; ++i)
                            {
                                page.Cadres[i].IsSelected = false;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Marks only the given page as selected among the UCPageAlbum entries of Pages and
            /// clears the others. With no Pages list it just sets the page itself.
            /// </summary>
            public static void SetSelectedPage(UCPageAlbum pageAlbum)
            {
                if (pageAlbum.Pages != null)
                {
                    foreach (UserControl uc in pageAlbum.Pages)
                    {
                        if (uc is UCPageAlbum)
                        {
                            UCPageAlbum page = uc as UCPageAlbum;
                            // This is a reference comparison, so the given page ends up selected
                            // only if that same instance is in Pages.
                            page.IsSelected = page == pageAlbum;
                        }
                    }
                }
                else
                {
                    pageAlbum.IsSelected = true;
                }

            }
        }

    /// <summary>
    /// Per-page pointer state machine: it remembers which frame is being moved, resized or
    /// border-moved between press, move and release.
    /// </summary>
    class UserControlPagePointer
    {
        UCPageAlbum pageAlbum;

        /// <summary>
        /// Shared by all instances and by the static showAdornerLayer. Dispose on any instance sets
        /// it to null for all of them.
        /// </summary>
        static List<Adorner> adornerList;

        UCCadrePageAlbum resizedObject = null;
        /// <summary>
        /// Resize handle number, 1 to 8, taken from MakeHitTest when the press lands on a handle.
        /// </summary>
        int resizedObjectHandle;
        UCCadrePageAlbum movedObject = null;
        UCCadrePageAlbum movedContainer = null;
        SelectionMode selectMode = SelectionMode.None;

        Point lastPoint = new Point(0, 0);
        /// <summary>
        /// firstPoint and lastPoint are in page coordinates. The Cadre points are relative to the
        /// frame being dragged, or the origin when no frame is dragged.
        /// </summary>
        Point firstPoint = new Point(0, 0);
        Point lastPointCadre = new Point(0, 0);
        Point firstPointCadre = new Point(0, 0);

        public UserControlPagePointer(UCPageAlbum page)
        {
            this.pageAlbum = page;
            // Only a constructor call made while the list is null creates it, so a new pointer
            // after Dispose starts with an empty list again.
            if (adornerList == null)
                adornerList = new List<Adorner>();
        }

        /// <summary>
        /// Chooses the hover cursor by walking the frames from the last index down and stopping at
        /// the first match. On a selected frame, handles 1 to 8 give that handle's cursor, 9 gives
        /// ScrollAll and the body gives the open hand. Unselected frames only react to 9 or the
        /// body. When leftButtonDown is true or nothing matches, the result is Arrow. Example: if
        /// frame 2 is selected and the cursor is on its handle 3, the cursor is frame 2's handle-3
        /// cursor even if frame 1 lies underneath.
        /// </summary>
        Cursor GetCursor(Point cursorPos, bool leftButtonDown)
        {
            Point cursorLocation = cursorPos;
            Cursor cursor = null;
            if (leftButtonDown == false)
            {
                bool noSelection = true;
                // The noSelection flag and the breaks below both end the walk at the first frame
                // that sets a cursor.
                for (int i = pageAlbum.Cadres.Count - 1; i >= 0 && noSelection; --i)
                {
                    if (pageAlbum.Cadres[i].IsSelected)
                    {
                        int handle = pageAlbum.Cadres[i].MakeHitTest(cursorLocation);
                        if (handle >= 1 && handle <= 8)
                        {
                            cursor = pageAlbum.Cadres[i].GetHandleCursor(handle);
                            noSelection = false;
                        }
                        else if (handle == 9)
                        {
                            cursor = Cursors.ScrollAll;
                            noSelection = false;
                        }
                        else if (pageAlbum.Cadres[i].Contains(cursorLocation))
                        {
                            cursor = App.OpenHandCursor;
                            noSelection = false;
                        }
                    }
                    else
                    {
                        int handle = pageAlbum.Cadres[i].MakeHitTest(cursorLocation);
                        if (handle == 9) // framing : move container
                        {
                            cursor = Cursors.ScrollAll;
                            break;
                        }
                        else if (pageAlbum.Cadres[i].Contains(cursorLocation))
                        {
                            cursor = App.OpenHandCursor;
                            break;
                        }
                    }
                }
            }
            if (cursor == null)
                cursor = Cursors.Arrow;

            return cursor;
        }

        public void OnMouseDown(UCPageAlbum pageAlbum, MouseButtonEventArgs e)
        {
            // After Dispose has cleared the shared list, presses are ignored.
            if (adornerList == null)
                return;

            Point cursorPosition = e.GetPosition(pageAlbum);
            Boolean onMovedObject = false;
            Boolean selected = false;
            selectMode = SelectionMode.None;
            movedObject = null;

            // selectMode was just reset, so this block runs on every press.
            if (selectMode == SelectionMode.None)
            {

                // On template pages the hit order is changed: a fixed, full-page "front cover"
                // frame is tested last, so frames beneath it can still be grabbed.
                bool edgeInversed = pageAlbum.PageData != null && pageAlbum.PageData.PageTemplate;

                List<int> hitOrder = new List<int>();

                if (edgeInversed)
                {
                    int frontCover = -1;
                    int background = -1;

                    // If several frames are flagged CadreArrierePlan, the highest index is taken
                    // as the background.
                    for (int i = 0; i < pageAlbum.Cadres.Count; ++i)
                    {
                        UCCadrePageAlbum cadrePage = pageAlbum.Cadres[i];

                        if (cadrePage.CadreData != null && cadrePage.CadreData.CadreArrierePlan)
                        {
                            background = i;
                        }
                    }

                    for (int i = pageAlbum.Cadres.Count - 1; i >= 0; --i)
                    {
                        UCCadrePageAlbum cadrePage = pageAlbum.Cadres[i];

                        // A front cover is fixed, exactly page-sized, and sits one index above the
                        // background, or two indexes above with a transparent image in between.
                        // Example: with 4 frames, background 0 and a fixed full-page frame at 1,
                        // the hit order is 3, 2, 0, 1.
                        if (cadrePage.IsCadreFixed && (background == i - 1) && cadrePage.LargeurCadre == pageAlbum.Width && cadrePage.HauteurCadre == pageAlbum.Height)
                        {
                            //front cover
                            frontCover = i;
                        }
                        else if (cadrePage.IsCadreFixed && (background == i - 2) && cadrePage.LargeurCadre == pageAlbum.Width && cadrePage.HauteurCadre == pageAlbum.Height)
                        {
                            //front cover with transparent background image
                            frontCover = i;
                        }
                        else
                        {
                            hitOrder.Add(i);
                        }
                    }

                    if (frontCover >= 0)
                    {
                        hitOrder.Add(frontCover);
                    }
                }
                else
                {
                    // Normal pages test the topmost (last) frame first.
                    for (int i = pageAlbum.Cadres.Count - 1; i >= 0; --i)
                    {
                        hitOrder.Add(i);
                    }
                }

                foreach (int i in hitOrder)
                {
                    UCCadrePageAlbum cadrePage = pageAlbum.Cadres[i];
                    int hitResult = cadrePage.MakeHitTest(cursorPosition);
                    // The code reads MakeHitTest results as follows: 0 is the body (Move), 1 to 8
                    // are resize handles (Size), 9 is the framing border (MoveContainer), and a
                    // negative value is a miss. Only the first frame hit counts.
                    if (hitResult >= 0)
                    {
                        onMovedObject = true;
                        selected = cadrePage.IsSelected;

                        if (hitResult == 0)
                        {
                            movedObject = cadrePage;
                            selectMode = SelectionMode.Move;
                        }
                        if (hitResult > 0 && hitResult <= 8)
                        {
                            resizedObject = cadrePage;
                            resizedObjectHandle = hitResult;
                            selectMode = SelectionMode.Size;
                        }
                        if (hitResult == 9)
                        {
                            movedContainer = cadrePage;
                            selectMode = SelectionMode.MoveContainer;
                        }

                        break;
                    }
                }

                if (selectMode == SelectionMode.Move)
                {
                    // Pressing an unselected frame clears the current selection first. Pressing an
                    // already selected frame keeps a multi-frame selection, which OnMouseMove then
                    // drags as a group.
                    if (!movedObject.IsSelected)
                        HelperFunctions.UnselectAll(pageAlbum);
                    movedObject.IsSelected = true;

                    AdornerLayer layer = AdornerLayer.GetAdornerLayer(movedObject);
                    Adorner[] adorners = layer.GetAdorners(movedObject);
                    Adorner adorner = null;

                    // Fixed frames get no adorner. The adorner then stays null, and every adorner
                    // in the shared list is removed from this layer.
                    if (!movedObject.IsCadreFixed)
                    {
                        if ((adorners == null) || (adorners.Length == 0))
                        {
                            adorner = new ResizingAdorner(movedObject);
                            (adorner as ResizingAdorner).Page = pageAlbum;
                            layer.Add(adorner);
                            adornerList.Add(adorner);
                        }
                        else
                        {
                            adorner = adorners[0];
                        }
                    }

                    // Each listed adorner other than the one kept is removed from this layer, so
                    // the layer keeps only the pressed frame's handles. The list itself keeps its
                    // entries.
                    if (adornerList != null)
                    {
                        if (adornerList.Count > 0)
                        {
                            foreach (Adorner a in adornerList)
                            {
                                if (adorner != a)
                                {
                                    layer.Remove(a);
                                }
                            }
                        }
                    }

                    // In BORNE mode a press on a frame that was not already selected only selects
                    // it. A drag starts only on a second press.
                    if (selected || App.MODE != ParamHelper.ApplicationTarget.BORNE)
                    {
                        movedObject.StartMove(cursorPosition.X, cursorPosition.Y);
                        pageAlbum.Cursor = HelperFunctions.ClosedHandCursor;
                    }
                    else
                    {
                        selectMode = SelectionMode.None;
                        movedObject = null;
                    }
                }

                // Same steps as Move, but UpdateLayout runs before the adorner is looked up, and
                // the drag starts through StartMoveContainer with a SizeAll cursor.
                if (selectMode == SelectionMode.MoveContainer)
                {
                    if (!movedContainer.IsSelected)
                        HelperFunctions.UnselectAll(pageAlbum);

                    movedContainer.UpdateLayout();
                    movedContainer.IsSelected = true;
                    AdornerLayer layer = AdornerLayer.GetAdornerLayer(movedContainer);
                    Adorner[] adorners = layer.GetAdorners(movedContainer);
                    Adorner adorner = null;

                    if (!movedContainer.IsCadreFixed)
                    {
                        if ((adorners == null) || (adorners.Length == 0))
                        {
                            adorner = new ResizingAdorner(movedContainer);
                            (adorner as ResizingAdorner).Page = pageAlbum;
                            layer.Add(adorner);
                            adornerList.Add(adorner);
                        }
                        else
                        {
                            adorner = adorners[0];
                        }
                    }

                    if (adornerList != null)
                    {
                        if (adornerList.Count > 0)
                        {
                            foreach (Adorner a in adornerList)
                            {
                                if (adorner != a)
                                {
                                    layer.Remove(a);
                                }
                            }
                        }
                    }

                    if (selected || App.MODE != ParamHelper.ApplicationTarget.BORNE)
                    {
                        movedContainer.StartMoveContainer(cursorPosition.X, cursorPosition.Y);
                        pageAlbum.Cursor = Cursors.SizeAll;
                    }
                    else
                    {
                        selectMode = SelectionMode.None;
                        movedContainer = null;
                    }
                }

                // Resizing needs no adorner handling here. It starts the resize at the press point
                // and shows the cursor of the handle being dragged.
                if (selectMode == SelectionMode.Size)
                {
                    if (!resizedObject.IsSelected)
                        HelperFunctions.UnselectAll(pageAlbum);
                    resizedObject.IsSelected = true;
                    resizedObject.StartResize(cursorPosition.X, cursorPosition.Y);

                    pageAlbum.Cursor = resizedObject.GetHandleCursor(resizedObjectHandle);
                }
            }

            // Selection is cleared only when the press hit no frame at all. A BORNE first press
            // ends with mode None but keeps its new selection.
            if (selectMode == SelectionMode.None && !onMovedObject)
            {
                HelperFunctions.UnselectAll(pageAlbum);
            }

            lastPoint = cursorPosition;
            firstPoint = cursorPosition;
            // The frame-relative start point comes from whichever frame is being dragged.
            if (movedObject != null)
            {
                Point relativePosition = e.GetPosition(movedObject);
                lastPointCadre = relativePosition;
                firstPointCadre = relativePosition;
            }
            else if (movedContainer != null)
            {
                Point relativePosition = e.GetPosition(movedContainer);
                lastPointCadre = relativePosition;
                firstPointCadre = relativePosition;
            }
            else
            {
                lastPointCadre = new Point(0, 0);
                firstPointCadre = new Point(0, 0);
            }

            // Capturing the mouse keeps move and release events coming to this page even when the
            // cursor leaves its bounds. OnMouseMove and OnMouseUp depend on that capture.
            HelperFunctions.SetSelectedPage(pageAlbum);
            pageAlbum.CaptureMouse();
        }

        public void OnMouseMove(UCPageAlbum pageAlbum, MouseEventArgs e)
        {
            // Middle or right button drags are ignored and only reset the cursor.
            if (e.MiddleButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
            {
                pageAlbum.Cursor = HelperFunctions.DefaultCursor;
                return;
            }
            Point cursorPosition = e.GetPosition(pageAlbum);

            // With no button held, a move only updates the hover cursor.
            if (e.LeftButton == MouseButtonState.Released)
            {
                Cursor cursor = GetCursor(cursorPosition, false);

                pageAlbum.Cursor = cursor;
                return;
            }
            // During a body drag the closed hand is shown when the press point lies inside any
            // frame.
            if ((movedObject != null) && (e.LeftButton == MouseButtonState.Pressed))
            {
                for (int i = 0; i < pageAlbum.Cadres.Count; ++i)
                {
                    if (pageAlbum.Cadres[i].Contains(firstPoint))
                    {
                        pageAlbum.Cursor = HelperFunctions.ClosedHandCursor;
                        break;
                    }
                }
            }

            // Without capture no drag is in progress, for example when the press did not go
            // through OnMouseDown.
            if (!pageAlbum.IsMouseCaptured)
                return;

            lastPoint = cursorPosition;

            if (selectMode == SelectionMode.Size)
            {
                if (resizedObject != null)
                    resizedObject.MoveHandleTo(cursorPosition, resizedObjectHandle);
            }
            // Every frame in the page's Selection is moved, not just movedObject. Each gets the
            // page-relative cursor position.
            if (selectMode == SelectionMode.Move)
            {
                foreach (UCCadrePageAlbum p in pageAlbum.Selection)
                {
                    p.Move(cursorPosition.X, cursorPosition.Y);
                }
            }
            if (selectMode == SelectionMode.MoveContainer)
            {
                foreach (UCCadrePageAlbum p in pageAlbum.Selection)
                {
                    p.Move_Container(cursorPosition.X, cursorPosition.Y);
                }
            }
        }

        public void OnMouseUp(UCPageAlbum pageAlbum, MouseButtonEventArgs e)
        {
            // Without capture there is no operation to finish, so only the cursor and mode are
            // reset.
            if (!pageAlbum.IsMouseCaptured)
            {
                pageAlbum.Cursor = HelperFunctions.DefaultCursor;
                selectMode = SelectionMode.None;
                return;
            }

            Point cursorPosition = e.GetPosition(pageAlbum);

            // Each pending operation is finished and its field cleared, so the next press starts
            // from nothing.
            if (resizedObject != null)
            {
                resizedObject.Normalize();
                resizedObject = null;
            }

            if (movedObject != null)
            {
                movedObject.EndMove(cursorPosition.X, cursorPosition.Y);
                movedObject = null;
            }

            if (movedContainer != null)
            {
                movedContainer.EndMoveContainer(cursorPosition.X, cursorPosition.Y);
                movedContainer = null;
            }

            // Capture is released before the hover cursor is worked out for the release point.
            pageAlbum.ReleaseMouseCapture();

            Cursor cursor = GetCursor(cursorPosition, false);
            pageAlbum.Cursor = cursor;

            selectMode = SelectionMode.None;
        }

        public void SetCursor(UCPageAlbum pageAlbum)
        {
            pageAlbum.Cursor = HelperFunctions.DefaultCursor;
        }

        public static bool showAdornerLayer(UserControl page, UCCadrePageAlbum cadrePageAlbum)
        {
            // The `as` cast gives null for a page that is not a UCPageAlbum, and the new adorner's
            // Page is then null.
            return showAdornerLayer(page as UCPageAlbum, cadrePageAlbum);
        }

        /// <summary>
        /// Shows the resizing adorner for one frame, using the same steps as a press in
        /// OnMouseDown. It returns false, with a debug log, when the frame has no adorner layer
        /// yet.
        /// </summary>
        public static bool showAdornerLayer(UCPageAlbum pageAlbum, UCCadrePageAlbum cadrePageAlbum)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(cadrePageAlbum);
            if (layer == null)
            {
                App.LOGGER.Debug(" Appel à ShowAdornerLayer AVANT initialisation complète ! ");
                return false;
            }
            else
            {
                Adorner[] adorners = layer.GetAdorners(cadrePageAlbum);
                Adorner adorner = null;
                if (!cadrePageAlbum.IsCadreFixed)
                {
                    // Only the first adorner found on the frame is reused. A new one is created
                    // only when the frame has none.
                    if ((adorners == null) || (adorners.Length == 0))
                    {
                        adorner = new ResizingAdorner(cadrePageAlbum);
                        (adorner as ResizingAdorner).Page = pageAlbum;
                        layer.Add(adorner);
                        adornerList.Add(adorner);
                    }
                    else
                    {
                        adorner = adorners[0];
                    }
                }
                if (adornerList != null)
                {
                    if (adornerList.Count > 0)
                    {
                        foreach (Adorner a in adornerList)
                        {
                            if (adorner != a)
                            {
                                layer.Remove(a);
                            }
                        }
                    }
                }
                return true;
            }

        }

        /// <summary>
        /// Clearing adornerList here also clears it for every other instance and for
        /// showAdornerLayer.
        /// </summary>
        public void Dispose()
        {
            pageAlbum = null;
            adornerList = null;
            resizedObject = null;
            movedObject = null;
            movedContainer = null;
        }

        /// <summary>
        /// Returns -1 unless PageData has FondUtilisateur set. Otherwise it returns the first
        /// fixed, page-sized frame whose image location equals FondLocation, or -1 if there is
        /// none. PageData must not be null.
        /// </summary>
        public static int GetCadreFondCustomIdx(UCPageAlbum pageAlbum)
        {
            if (!pageAlbum.PageData.FondUtilisateur)
            {
                return -1;
            }

            for (int i = 0; i < pageAlbum.Cadres.Count; ++i)
            {
                UCCadrePageAlbum cadrePage = pageAlbum.Cadres[i];

                if (cadrePage.IsCadreFixed
                    && cadrePage.LargeurCadre == pageAlbum.Width
                    && cadrePage.HauteurCadre == pageAlbum.Height
                    && cadrePage.CadreData.ImageFileLocation == pageAlbum.PageData.FondLocation)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the frame found by GetCadreFondCustomIdx, or null when there is no match.
        /// </summary>
        public static UCCadrePageAlbum GetCadreFondCustom(UCPageAlbum pageAlbum)
        {
            int idx = GetCadreFondCustomIdx(pageAlbum);
            if (idx < 0)
            {
                return null;
            }
            else
            {
                return pageAlbum.Cadres[idx];
            }
        }

        public static bool IsCadreDeletable(UCCadrePageAlbum cadre)
        {
            // Non-fixed frames can be deleted. Of the fixed frames, only the one that is the
            // page's custom background can. Example: a fixed full-page cover with a different
            // image returns false.
            return !cadre.IsCadreFixed || GetCadreFondCustom(cadre.Page) == cadre;
        }

        /// <summary>
        /// Modes of the press state machine. This class sets None, Move, Size and MoveContainer.
        /// </summary>
        enum SelectionMode { None, Select, MoveContainer, Move, Size, GroupSelection };
    }
}
