/*
 * Implements text find and replace over the chart's elements, navigation between elements by
 * layout position, selection with scroll-into-view, dispatch of editor operations by
 * OperationType, batching of edits, and the refresh that follows each edit. Searching walks
 * elements in reading order: GetFirstElement picks the start, GetNextElement steps top to bottom
 * and left to right (or the reverse), and each element's own FindNext locates the text inside it.
 * The search state is shared through TextToFind, TextIndex, elFound, currentElement and the
 * one-shot initialSearch flag. A single replace therefore only acts after a find has made the
 * matched element current, with TextIndex at the match. BeginMultipleChanges and
 * EndMultipleChanges bracket a batch: the UI stays disabled from the outermost Begin until the
 * matching End, which then runs UpdateAfterChange.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;

namespace SFCEditor
{
    public partial class SFCEditorControl : UserControl, ComClass1Interface
    {
        /// <summary>
        /// Opens the find dialog modally with the stored history lists and match options; the first
        /// Initialise argument is false here and true in FindReplace, which is the only difference
        /// between the two entry points.
        /// </summary>
        public void Find()
        {
            FindDlg dlg = new FindDlg(this);
            dlg.Initialise(false, this.FindHistory,
                                    this.ReplaceHistory,
                                    this.MatchCase,
                                    this.MatchWholeWord,
                                    this.SearchAll,
                                    false);
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Restarts the search at the top-left element. It forgets the previous match, makes that
        /// element current and searches it from position 0, because TextIndex is set to -1 and the
        /// search starts at TextIndex+1. Only that one element is searched. On a miss it returns
        /// false, but the element stays current and DoFindNext continues the walk from it. With no
        /// elements it returns false and leaves the current element as it was.
        /// </summary>
        public bool FindFirst()
        {
            bool found = false;
            // Cleared so that DoFindNext treats the element it continues from as a new one and
            // searches it from its start.
            elFound = null;
            SFCElement el = GetFirstElement(FindDirection.Down);
            if (el != null)
            {
                // Making it current also selects it and scrolls it into view, even when it turns
                // out to hold no match.
                SetCurrentElement(el);
                this.TextIndex = -1;
                int index = el.FindNext(TextToFind, TextIndex+1, MatchCase, MatchWholeWord);
                if (index >= 0)
                {
                    TextIndex = index;

                    SelectFoundElement(el);

                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Continues with the search text and options already stored on the control, so an earlier
        /// call must have set TextToFind; an empty value is rejected with a message by DoFindNext.
        /// </summary>
        public void FindNext()
        {
            DoFindNext();
        }

        public void FindReplace()
        {
            FindDlg dlg = new FindDlg(this);
            dlg.Initialise(true,  FindHistory,
                        ReplaceHistory,
                        MatchCase,
                        MatchWholeWord,
                        SearchAll,
                        false);
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Stores the options and continues from the current position; unlike the public overload
        /// it leaves initialSearch unchanged and discards the result.
        /// </summary>
        internal void FindNext(string textToFind, bool matchCase, bool matchWholeWord, bool searchAll)
        {
            this.TextToFind = textToFind;
            this.MatchCase = matchCase;
            this.MatchWholeWord = matchWholeWord;
            this.SearchAll = searchAll;
            DoFindNext();
        }
        /// <summary>
        /// Sets initialSearch from initial, so passing true makes the walk restart at the top-left
        /// element through FindFirst instead of continuing from the current element; DoFindNext
        /// clears the flag as soon as it consumes it.
        /// </summary>
        public bool FindNext(string textToFind, bool matchCase, bool matchWholeWord, bool searchAll, bool initial)
        {
            this.TextToFind = textToFind;
            this.MatchCase = matchCase;
            this.MatchWholeWord = matchWholeWord;
            this.SearchAll = searchAll;
            this.initialSearch = initial;
            return DoFindNext();
        }

        /// <summary>
        /// Picks the start of a walk in one pass over Elements. Down keeps the smallest Y and, on
        /// equal Y, the smallest X; Up keeps the largest Y and then the largest X. For example,
        /// elements at (10,50), (30,20) and (5,20) give (5,20) for Down and (10,50) for Up. Returns
        /// null when Elements is empty.
        /// </summary>
        SFCElement GetFirstElement(FindDirection findDirection)
        {
            SFCElement retVal = null;

            foreach(SFCElement el in Elements)
            {
                if (retVal == null)
                {
                    retVal = el;
                }
                else
                {
                    // if direction is down then find the top most element
                    // if direction is up then find the bottom most element
                    if ((findDirection == FindDirection.Up) && (el.Location.Y > retVal.Location.Y) ||
                        (findDirection == FindDirection.Down) && (el.Location.Y < retVal.Location.Y))
                    {
                        retVal = el;
                    }
                    // if an element has the same Y location, then find the right most element 
                    // if direction is down and the left most element
                    // if direction is up
                    else if (el.Location.Y == retVal.Location.Y)
                    {
                        // Tie-break on equal Y: the X test depends on direction, but when X is
                        // also equal, in either direction, an element with fewer inputs or an
                        // initial step replaces the current choice.
                        if ((((findDirection == FindDirection.Up) && (el.Location.X > retVal.Location.X)) ||
                            ((findDirection == FindDirection.Down) && (el.Location.X < retVal.Location.X))) ||
                           ((el.Location.X == retVal.Location.X) && 
                            ((el.NumInputs < retVal.NumInputs) ||
                                (el is SFCStep && ((SFCStep) el).StepType == SFCStepType.Initial))))
                        {
                            retVal = el;
                        }
                   }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Advances elCurrent to the next element in reading order and reports whether one exists.
        /// With no elements it returns false and leaves elCurrent untouched; with elCurrent null it
        /// starts at GetFirstElement. Otherwise elCurrent becomes null and the result false once
        /// the walk runs past the last element, which is how DoFindNext detects the end of the
        /// chart.
        /// </summary>
        bool GetNextElement(ref SFCElement elCurrent, FindDirection findDirection)
        {
            bool found = false;
            if (Elements.Count > 0)
            {
                if (elCurrent == null)
                {
                    elCurrent = GetFirstElement(findDirection);
                    found = true;
                }
                else
                {
                    SFCElement elBest;
                    SFCElement elRef = elCurrent;
                    // find the nearest element not yet selected by comparing
                    // x, y location properties
                    SFCElement elTemp = elRef;

                    // 1) find elements on the vertical line defined by the
                    // x, y location of the curently selected element.  
                    // If the direction for searching it down then, starting at the current element, 
                    // find the 1st location property that is less than the current element,  
                    // If the direction for searching it up then, starting at the current element,
                    // find the 1st location property that is > the current element.
                    SFCElement elNext = null;
                    elBest = null;
                    // Candidates for Down are elements lower than the reference, or on the same
                    // row further right; for Up they are higher, or on the same row further left.
                    // An element at exactly the reference location matches neither test, which
                    // also excludes the reference element itself.
                    foreach(SFCElement el in Elements)
                    {
                        elNext = null;
                        if (((findDirection == FindDirection.Up) && (el.Location.Y < elTemp.Location.Y)) ||
                            ((findDirection == FindDirection.Down) && (el.Location.Y > elTemp.Location.Y)))
                        {
                            // this element is on the same line and comes up the vertical line
                            elNext = el;
                        }
                        else if (el.Location.Y == elTemp.Location.Y)
                        {
                            // this element is on the same line and has a smaller 
                            // x location property

                            if (((findDirection == FindDirection.Up) && (el.Location.X < elTemp.Location.X)) ||
                                ((findDirection == FindDirection.Down) && (el.Location.X > elTemp.Location.X)))
                            {
                                // this element is on the same line and this element
                                elNext = el;
                            }
                        }
                        // find the next element
                        // if direction is down then find the mim Y location property
                        // the direction is up we want to find the max Y location
                        // property
                        if (elNext != null)
                        {
                            // Among the candidates the nearest row wins, then the nearest X on
                            // that row; elBest is set to el, which here is the same element as
                            // elNext. Trace for Down from (10,20) with others at (40,20), (0,30)
                            // and (5,60): all three are candidates and the best is (40,20); from
                            // there it is (0,30), then (5,60), then none.
                            if (elBest == null)
                            {
                                // we need to save the first element as a starting point
                                elBest = elNext;
                            }
                            else if (((findDirection == FindDirection.Up) && (elNext.Location.Y > elBest.Location.Y)) ||
                                ((findDirection == FindDirection.Down) && (elNext.Location.Y < elBest.Location.Y)))
                            {
                                // this element is on the same line and this element
                                // does not have the maximum y location property
                                // so use this element
                                elBest = el;
                            }
                            // if this element is on the same Y
                            // then keep track of the element with the max
                            // x location property
                            // for up direction we want to go the left most element
                            // for down direction we want to go to the right most element
                            else if (elNext.Location.Y == elBest.Location.Y)
                            {
                                if ((findDirection == FindDirection.Up) && (elNext.Location.X > elBest.Location.X))
                                {
                                    elBest = el;
                                }
                                else if ((findDirection == FindDirection.Down) && (elNext.Location.X < elBest.Location.X))
                                {
                                    elBest = el;
                                }
                            }
                        }
                    }
                    // Null when there was no candidate, so found becomes false and the caller's
                    // reference is cleared.
                    elCurrent = elBest;
                    found = (elCurrent != null);
                }
            }
            // is there anymore elements available
            return found;
        }
        /// <summary>
        /// Finds the element nearest to el, by distance between centres, that lies in the given
        /// direction. The first pass only accepts elements that overlap el across the direction of
        /// travel: horizontally for Up and Down, vertically for Left and Right, with touching edges
        /// counting. If none qualifies, a second pass drops the overlap test. Returns null when
        /// nothing lies in that direction. Directions follow screen coordinates, so Up means a
        /// smaller centre Y.
        /// </summary>
        internal SFCElement GetClosestElement(SFCElement el, Direction dir)
        {
            SFCElement retVal = null;
            // The start distance is an upper bound, so an element further away than this is never
            // chosen. Comparisons are strict, so on equal distances the element earlier in
            // Elements wins.
            double closestDist = 9999999, xDist, yDist, dist;
            foreach(SFCElement closeEl in Elements)
            {
                if (el != closeEl)
                {
                    xDist = closeEl.Centre.X - el.Centre.X;
                    yDist = closeEl.Centre.Y - el.Centre.Y;
                    dist = Math.Sqrt(xDist * xDist + yDist * yDist);
                    switch (dir)
                    {
                        case Direction.Up:
                            // Example: el is centred at (100,100) and spans X 80 to 120. A,
                            // centred at (100,40) and spanning X 90 to 110, overlaps and is 60
                            // away. B, centred at (150,90) and spanning X 140 to 160, does not
                            // overlap, so Up returns A even though B is about 51 away.
                            if ((yDist < 0) && (closeEl.Rect.Right >= el.Rect.Left) && 
                                (closeEl.Rect.Left <= el.Rect.Right))
                            {
                                if (dist < closestDist)
                                {
                                    retVal = closeEl;
                                    closestDist = dist;
                                }
                            }
                            break;
                        case Direction.Down:
                            if ((yDist > 0) && (closeEl.Rect.Right >= el.Rect.Left) && 
                                (closeEl.Rect.Left <= el.Rect.Right))
                            {
                                if (dist < closestDist)
                                {
                                    retVal = closeEl;
                                    closestDist = dist;
                                }
                            }
                            break;
                        case Direction.Left:
                            if ((xDist < 0) && (closeEl.Rect.Bottom >= el.Rect.Top) && 
                                (closeEl.Rect.Top <= el.Rect.Bottom))
                            {
                                if (dist < closestDist)
                                {
                                    retVal = closeEl;
                                    closestDist = dist;
                                }
                            }
                            break;
                        case Direction.Right:
                            if ((xDist > 0) && (closeEl.Rect.Bottom >= el.Rect.Top) && 
                                (closeEl.Rect.Top <= el.Rect.Bottom))
                            {
                                if (dist < closestDist)
                                {
                                    retVal = closeEl;
                                    closestDist = dist;
                                }
                            }
                            break;
                    }
                }
            }
            // Runs only when the overlap pass found nothing; closestDist still holds its start
            // value, because it changes only together with retVal. In the example above without A,
            // Up would return B, since its centre Y of 90 is above 100.
            if (retVal == null)
            {
                // do the search again and don't take into account the height/width
                foreach(SFCElement closeEl in Elements)
                {
                    if (el != closeEl)
                    {
                        xDist = closeEl.Centre.X - el.Centre.X;
                        yDist = closeEl.Centre.Y - el.Centre.Y;
                        dist = Math.Sqrt(xDist * xDist + yDist * yDist);
                        switch (dir)
                        {
                            case Direction.Up:
                                if ((yDist < 0))
                                {
                                    if (dist < closestDist)
                                    {
                                        retVal = closeEl;
                                        closestDist = dist;
                                    }
                                }
                                break;
                            case Direction.Down:
                                if ((yDist > 0))
                                {
                                    if (dist < closestDist)
                                    {
                                        retVal = closeEl;
                                        closestDist = dist;
                                    }
                                }
                                break;
                            case Direction.Left:
                                if ((xDist < 0))
                                {
                                    if (dist < closestDist)
                                    {
                                        retVal = closeEl;
                                        closestDist = dist;
                                    }
                                }
                                break;
                            case Direction.Right:
                                if ((xDist > 0))
                                {
                                    if (dist < closestDist)
                                    {
                                        retVal = closeEl;
                                        closestDist = dist;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Shows a message titled with the Title resource only when userInteraction is set,
        /// incrementing msgBoxCount for each one shown; otherwise the message is silently dropped.
        /// </summary>
        internal void Show(string msg)
        {
            if (userInteraction)
            {
                msgBoxCount++;
                MessageBox.Show(msg,GetResourceString("Title"));
            }
        }

        /// <summary>
        /// Returns DialogResult.None when user interaction is off, so callers that test for Yes
        /// take the negative path; DoFindNext, for instance, then does not wrap around to the
        /// start.
        /// </summary>
        internal DialogResult Show(string msg,MessageBoxButtons btns, MessageBoxIcon icon)
        {
            DialogResult retVal = DialogResult.None;
            if (userInteraction)
            {
                msgBoxCount++;
                retVal = MessageBox.Show(msg, GetResourceString("Title"),btns,icon);
            }
            return retVal;
        }

        /// <summary>
        /// Makes the matched element current, which selects it and scrolls it into view, then
        /// repaints. A match inside a hidden action block prompts whether to show its parent step's
        /// actions, and sets ShowActions on that step when the answer is Yes. This prompt calls
        /// MessageBox.Show directly rather than the Show helper, so it appears regardless of
        /// userInteraction and is not counted in msgBoxCount. The result is always true.
        /// </summary>
        bool SelectFoundElement(SFCElement el)
        {
            SetCurrentElement(el);
            Invalidate();
            if (el is SFCActionBlock)
            {
                SFCActionBlock block = (SFCActionBlock) el;
                if (!block.Visible && block.ParentStep != null)
                {
                    SFCStep step = block.ParentStep;
                    string msg = string.Format(GetResourceString("DisplayActionBlock"),this.TextToFind,step.Name);
                    if (MessageBox.Show(msg,GetResourceString("Title"),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        step.ShowActions = true;
                        Invalidate();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Walks from el in findDirection until an element contains TextToFind, leaving el on that
        /// element and TextIndex on the match position; on failure el is set to null. A non-null
        /// elEnd stops the walk before that element is searched, which bounds the wrap-around pass.
        /// Each element after the first comes from GetNextElement.
        /// </summary>
        bool DoFindNext(ref SFCElement el,SFCElement elEnd,FindDirection findDirection)
        {
            bool found = false;
            // initialSearch is a one-shot request: it is cleared before use, then FindFirst
            // searches the top-left element. On a hit that element is the result; on a miss the
            // walk continues from it.
            if (this.initialSearch)
            {
                this.initialSearch = false;
                if (FindFirst())
                {
                    el = this.currentElement;
                    return true;
                }
                // FindFirst made the first element current unless Elements is empty, in which case
                // this is the element that was already current.
                el = this.currentElement;
            }
            // The element the walk starts on is searched first: past the last match when it holds
            // it, so several matches in one element are each visited, else from its start. Each
            // element the walk moves on to is searched from its start.
            bool searchStart = (el != null) && ((el != elFound) || (TextIndex >= 0));
            // An element other than the last match is searched from position 0. The last-match
            // element keeps TextIndex, so its search resumes past the previous hit. If it is that
            // same element with TextIndex at -1, searchStart is false and the walk moves straight
            // to the next element.
            if (el != elFound)
            {
                TextIndex = -1;
            }
            // On the first pass searchStart short-circuits the condition, so GetNextElement is not
            // called and el is searched in place. After that, each pass advances el, and
            // GetNextElement turns a null el into the first element.
            while (searchStart || GetNextElement(ref el,findDirection))
            {
                searchStart = false;
                if (el != null)
                {
                    // A closed loop condition has an input step
                    // and output step both connected to the same
                    // transition - avoid cycling around in loop
                    if (el == elEnd)
                    {
                        // Gone around in one complete cycle with
                        // no success
                        break;
                    }
                    // The search begins one past the stored index, so -1 means from the start;
                    // after a hit at 4, the next search in the same element begins at 5.
                    int index = el.FindNext(TextToFind, TextIndex+1, MatchCase, MatchWholeWord);
                    if (index >= 0)
                    {
                        TextIndex = index;
                        found = true;

                        SelectFoundElement(el);

                        break;
                    }
                    else
                    {
                        // Reset so that the next element is searched from its start.
                        TextIndex = -1;
                    }
                }
            }
            if (!found)
            {
                el = null;
            }

            return found;
        }
        /// <summary>
        /// Validates the search text, walks down from the current element to the end of the chart
        /// and, if nothing matched, offers to continue from the start. The wrap-around pass
        /// restarts through FindFirst and stops on reaching the element that was current when the
        /// search began, so the chart is covered once. On success elFound records the element,
        /// which ReplaceCurrent later compares with the current element.
        /// </summary>
        bool DoFindNext()
        {
            if (!CheckFindReplaceParms(TextToFind,""))
            {
                return false;
            }
            bool found = false;
            SFCElement el = this.currentElement;
            SFCElement elEnd = this.currentElement;
            // The first pass has no end element, so it runs until GetNextElement finds no more
            // elements below.
            found = DoFindNext(ref el,null,FindDirection.Down);
            if (!found)
            {
                string msg = GetResourceString("ContinueFromStart");
                if (Show(msg,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Set here so the second pass begins at the top-left element rather than where
                    // the failed first pass left off.
                    initialSearch = true;
                    found = DoFindNext(ref el,elEnd,FindDirection.Down);
                }
            }

            if (found)
            {
                this.elFound = el;
            }

            return found;
        }

        /// <summary>
        /// Rejects an empty search string and a replacement equal to the search string, showing the
        /// matching resource message through Show, which may be suppressed. textToFind must not be
        /// null, since its Length is read first.
        /// </summary>
        internal bool CheckFindReplaceParms(string textToFind,string textToReplaceWith)
        {
            if (textToFind.Length == 0)
            {
                Show(GetResourceString("EmptySearch"));
                return false;
            }
            else if (textToFind.CompareTo(textToReplaceWith) == 0)
            {
                Show(GetResourceString("SameSearch"));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Replaces the match left by the last find, then searches on to the next match, so
        /// repeated calls step through the matches. If the current element is not the last match,
        /// nothing is replaced, no search is made and false is returned.
        /// </summary>
        public bool Replace(string textToFind,string textToReplaceWith,bool matchCase,bool matchWholeWord,bool searchAll)
        {
            bool found = false;
            if (!CheckFindReplaceParms(textToFind,textToReplaceWith))
            {
                return found;
            }

            this.TextToFind = textToFind;
            this.TextToReplaceWith = textToReplaceWith;
            this.MatchCase = matchCase;
            this.MatchWholeWord = matchWholeWord;
            this.SearchAll = searchAll;
            found = ReplaceCurrent();
            if (found)
            {
                // replace the current element and go on to the next
                DoFindNext();
            }
            return found;
        }
        /// <summary>
        /// With replaceAll set, the search first restarts at the top-left element so the first
        /// match in the chart becomes current, and ReplaceCurrent then acts on that match. Unlike
        /// the five-argument overload, this does not search on afterwards.
        /// </summary>
        public bool Replace(string textToFind,string textToReplaceWith,bool matchCase,bool matchWholeWord,bool searchAll,
            bool replaceAll)
        {
            bool found = false;
            if (!CheckFindReplaceParms(textToFind,textToReplaceWith))
            {
                return found;
            }

            this.TextToFind = textToFind;
            this.TextToReplaceWith = textToReplaceWith;
            this.MatchCase = matchCase;
            this.MatchWholeWord = matchWholeWord;
            this.SearchAll = searchAll;
            if (replaceAll)
            {
                initialSearch = true;
                DoFindNext();
            }
            found = ReplaceCurrent();
            return found;
        }
        /// <summary>
        /// Acts only when the current element is the element of the last match, elFound, so that
        /// TextIndex still refers to text inside it. FindReplace is asked to work at TextIndex, and
        /// a non-negative result triggers the full refresh in UpdateAfterChange. The result is true
        /// only when the index FindReplace reports equals TextIndex.
        /// </summary>
        bool ReplaceCurrent()
        {
            bool retVal = false;
            if (this.elFound == this.currentElement)
            {
                if (elFound != null)
                {
                    int count = 0;
                    // count is required by the by-ref signature; ReplaceAll uses it to total
                    // results, and here it is not read.
                    int index = elFound.FindReplace(TextToFind,TextToReplaceWith,TextIndex,MatchCase,MatchWholeWord,false,ref count);
                    if (index >= 0)
                    {
                        UpdateAfterChange();
                    }
                    retVal = (index == TextIndex);
                }
            }
            return retVal;
        }
        internal void UpdateFindSettings(ArrayList findHistory, ArrayList replaceHistory,
            bool matchCase,
            bool matchWholeWord,
            bool searchAll)
        {
            // Copies the given lists into new ArrayList instances, so later changes to the
            // caller's lists do not alter the control's history.
            FindHistory = new ArrayList(findHistory);
            ReplaceHistory = new ArrayList(replaceHistory);
            MatchCase = matchCase;
            MatchWholeWord = matchWholeWord;
            SearchAll = searchAll;
        }
        /// <summary>
        /// Calls FindReplace on every element from position 0, passing true where ReplaceCurrent
        /// passes false. count is passed by reference, so each element adds to the total returned.
        /// UpdateAfterChange runs after each element and once more at the end, and the internal
        /// overload runs it again afterwards.
        /// </summary>
        int ReplaceAll()
        {
            int count = 0;
            foreach (SFCElement el in Elements)
            {
                el.FindReplace(TextToFind,TextToReplaceWith,0,MatchCase,MatchWholeWord,true,ref count);
                UpdateAfterChange();
            }
            UpdateAfterChange();
            return count;
        }
        /// <summary>
        /// Validates and stores the search settings, then replaces throughout the chart and returns
        /// the count, or 0 when validation fails. It depends neither on a previous find nor on the
        /// current element.
        /// </summary>
        internal int ReplaceAll(string textToFind, string textToReplaceWith, bool matchCase,
            bool matchWholeWord,
            bool searchAll)
        {
            int count = 0;
            if (!CheckFindReplaceParms(textToFind,textToReplaceWith))
            {
                return count;
            }
            this.TextToFind = textToFind;
            this.MatchCase = matchCase;
            this.MatchWholeWord = matchWholeWord;
            this.TextToReplaceWith = textToReplaceWith;

            count = ReplaceAll();
            UpdateAfterChange();
            return count;
        }
        /// <summary>
        /// Fixes matchCase, matchWholeWord and searchAll to true and discards the returned count.
        /// </summary>
        public void ReplaceAll(string textToFind,string textToReplaceWith)
        {
            ReplaceAll(textToFind,textToReplaceWith,true,true,true);
        }

        /// <summary>
        /// Sets the current thread's UI culture from a locale identifier stored under a
        /// machine-wide registry key, defaulting to 9 when the value is absent. CreateSubKey
        /// creates the key if it does not exist. Any failure, such as missing registry access, a
        /// non-integer value or an unknown identifier, is swallowed and leaves the culture
        /// unchanged.
        /// </summary>
        void ReadCultureUISetting()
        {
            try
            {
                int LCID = 9;	//Default: English
                RegistryKey remAccess = Registry.LocalMachine.CreateSubKey("Software\\Omron\\CX-Programmer\\SFCEditorControl");
                LCID = (int) remAccess.GetValue("CurrentUICultureLCID",LCID);
                remAccess.Close();

                // apply UI culture setting
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(LCID);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Records el as current, notifies OnSelElement, hides the spin button, selects el and
        /// scrolls it into view, and clears the remembered branch element. currentElement is
        /// assigned before SelectElement, whose deselect step clears every element including the
        /// current one. So with toggleSelection false and el non-null, el always ends selected.
        /// </summary>
        internal void SetCurrentElement(SFCElement el,bool deselectOthers,bool toggleSelection)
        {
            this.currentElement = el;
            OnSelElement(el,false);
            this.SpinButton.Visible = false;
            this.SelectElement(currentElement,true,deselectOthers,toggleSelection);
            this.ConvOrDivBranchEl = null;
        }
        internal void SetCurrentElement(SFCElement el,bool deselectOthers)
        {
            SetCurrentElement(el,deselectOthers,false);
        }
        /// <summary>
        /// Uses the control's DeselectAutomatically setting to decide whether other selections are
        /// cleared.
        /// </summary>
        public void SetCurrentElement(SFCElement el)
        {
            SetCurrentElement(el,DeselectAutomatically);
        }

        /// <summary>
        /// Optionally clears all selections, then sets or toggles el's selection. Unless a drag is
        /// in progress, it scrolls so that el lies inside the visible area. With el null only the
        /// clearing happens.
        /// </summary>
        internal void SelectElement(SFCElement el, bool selected,bool deselectOthers,bool toggleSelection)
        {
            if (deselectOthers)
            {
                ClearSelections(true);
            }
            if (el != null)
            {
                if (toggleSelection)
                {
                    el.Selected = !el.Selected;
                }
                else
                {
                    el.Selected = selected;
                }
                Rectangle rect = this.ClientRectangle;
                // AutoScrollPosition reads back as negative offsets, so negating them moves the
                // client rectangle onto the shown part of the drawing. The result passes through
                // UnScaleValue before it is compared with el.Rect.
                rect.Offset(-this.AutoScrollPosition.X,-this.AutoScrollPosition.Y);
                rect = UnScaleValue(rect);
                if (!dragging)
                {
                    if (!rect.Contains(el.Rect))
                    {
                        // Starts from the current scroll offset and moves it just far enough for
                        // the element to fit. Example: a visible X range of 100 to 500 and an
                        // element at X 520 to 560 move the offset right by 60. For an element
                        // wider than the view that also sticks out on the left, the left test wins
                        // and its left edge is shown.
                        Point pos = UnScaleValue(-this.AutoScrollPosition.X,-this.AutoScrollPosition.Y);
                        if (el.Rect.Left < rect.Left)
                        {
                            pos.X += el.Rect.Left - rect.Left;
                        }
                        else if (el.Rect.Right > rect.Right)
                        {
                            pos.X += el.Rect.Right - rect.Right;
                        }
                        if (el.Rect.Top < rect.Top)
                        {
                            pos.Y += el.Rect.Top - rect.Top;
                        }
                        else if (el.Rect.Bottom > rect.Bottom)
                        {
                            pos.Y += el.Rect.Bottom - rect.Bottom;
                        }
                        // Assigned through ScaleValue as positive values, which WinForms reports
                        // back as the negative AutoScrollPosition read above.
                        this.AutoScrollPosition = ScaleValue(pos);
                    }
                }
            }
        }

        /// <summary>
        /// SetCurrentElement resets this to null each time the current element changes.
        /// </summary>
        internal SFCElement ConvOrDivBranchEl
        {
            get {return convOrDivBranchEl;}
            set {convOrDivBranchEl = value;}
        }
        /// <summary>
        /// Marks every element selected and, if none is current, makes the first in Elements
        /// current. That is list order, not layout order, and the element is assigned directly, so
        /// unlike SetCurrentElement no notification or scrolling happens.
        /// </summary>
        public void SelectAll()
        {
            foreach (SFCElement el in Elements)
            {
                el.Selected = true;
            }
            if ((currentElement == null) && (Elements.Count > 0))
            {
                currentElement = (SFCElement) Elements[0];
            }
            Invalidate();
        }
        /// <summary>
        /// Scans Elements from the end, so it returns the selected element with the highest list
        /// index, or null when nothing is selected.
        /// </summary>
        internal SFCElement GetLastSelected()
        {
            SFCElement elRet = null;
            for (int i=Elements.Count-1;i>=0;i--)
            {
                SFCElement el = (SFCElement) Elements[i];
                if (el.Selected)
                {
                    elRet = el;
                    break;
                }
            }
            return elRet;
        }

        /// <summary>
        /// Maps each operation to its availability check; any operation not listed, such as Find or
        /// ValidateSFC, is reported as available. Action name and qualifier editing share
        /// CanEditActionDetails, and monitoring on and off share CanMonitor with a flag.
        /// </summary>
        public bool CanPerformOp(OperationType op)
        {
            bool result = true;
            switch (op)
            {
                case OperationType.Redo:
                    result = CanRedo();
                    break;
                case OperationType.Undo:
                    result = CanUndo();
                    break;
                case OperationType.Cut:
                    result = CanCut();
                    break;
                case OperationType.Copy:
                    result = CanCopy();
                    break;
                case OperationType.Paste:
                    result = CanPaste();
                    break;
                case OperationType.AddStep:
                    result = CanCreateStep();
                    break;
                case OperationType.AddTransition:
                    result = CanCreateTransition();
                    break;
                case OperationType.AddConvergence:
                    result = CanCreateConvergence();
                    break;
                case OperationType.AddDivergence:
                    result = CanCreateDivergence();
                    break;
                case OperationType.AddSSConvergence:
                    result = CanCreateSSConvergence();
                    break;
                case OperationType.AddSSDivergence:
                    result = CanCreateSSDivergence();
                    break;
                case OperationType.AddStepAndTransition:
                    result = CanCreateStepTransition();
                    break;
                case OperationType.AddTransitionAndStep:
                    result = CanCreateTransitionStep();
                    break;
                case OperationType.AddConvergentTransitionAbove:
                    result = CanInsertConvergentTransitionAbove();
                    break;
                case OperationType.AddSSConvergentStepAbove:
                    result = CanInsertSSConvergentStepAbove();
                    break;
                case OperationType.TidyDescendantElements:
                    result = CanTidyDescendantElements();
                    break;
                case OperationType.AddConnectionFrom:
                    result = CanConnectFromCurrent();
                    break;
                case OperationType.AddConnectionTo:
                    result = CanConnectToCurrent();
                    break;
                case OperationType.DeleteConnectionFrom:
                    result = CanDeleteConnectionFrom();
                    break;
                case OperationType.DeleteConnectionTo:
                    result = CanDeleteConnectionTo();
                    break;
                case OperationType.Edit:
                    result = CanEdit();
                    break;
                case OperationType.MonitorOn:
                    result = CanMonitor(true);
                    break;
                case OperationType.MonitorOff:
                    result = CanMonitor(false);
                    break;
                case OperationType.EditStepName:
                    result = CanEditStepName();
                    break;
                case OperationType.EditTransitionCondition:
                    result = CanEditTransitionCondition();
                    break;
                case OperationType.EditActionName:
                    result = CanEditActionDetails();
                    break;
                case OperationType.EditActionQualifier:
                    result = CanEditActionDetails();
                    break;
                case OperationType.EditActionQualifierTime:
                    result = CanEditActionQualifierTime();
                    break;
                case OperationType.EditActionIndicatorVariable:
                    result = CanEditActionIndicatorVariable();
                    break;
                case OperationType.SelectAll:
                    result = CanSelectAll();
                    break;
                case OperationType.AddConnector:
                    result = CanAddConnector();
                    break;
                case OperationType.AddSubchartStep:
                    result = CanCreateSubchartStep();
                    break;
                case OperationType.AddEntryStep:
                    result = CanCreateEntryStep();
                    break;
                case OperationType.AddReturnStep:
                    result = CanCreateReturnStep();
                    break;
                case OperationType.ZoomIn:
                    result = CanZoomIn();
                    break;
                case OperationType.ZoomOut:
                    result = CanZoomOut();
                    break;
                case OperationType.ZoomToFit:
                    result = CanZoomToFit();
                    break;
                case OperationType.ResetZoom:
                    result = CanResetZoom();
                    break;
                case OperationType.ForceOn:
                    result = CanForceOn();
                    break;

                case OperationType.ForceOff:
                    result = CanForceOff();
                    break;

                case OperationType.ForceCancel:
                    result = CanForceCancel();
                    break;

                case OperationType.SetStepTimerValue:
                    result = CanSetStepTimerValue();
                    break;

            }
            return result;
        }
        /// <summary>
        /// Always succeeds; PerformOp returns this result for TidyBeforeClose.
        /// </summary>
        internal bool TidyBeforeClose()
        {
            bool success = true;
            return success;
        }

        /// <summary>
        /// Runs an operation and reports success. Creation operations set MainMenuOp before acting,
        /// and every case that sets it leaves by break, so it is reset to false at the end; cases
        /// that return directly never set it. Operations not listed do nothing and return true. The
        /// find, display and connection commands also report true, because their own results are
        /// not checked.
        /// </summary>
        public bool PerformOp(OperationType op)
        {
            bool success = true;
            switch (op)
            {
                case OperationType.Redo:
                    return Redo();
                case OperationType.Undo:
                    return Undo();
                case OperationType.Cut:
                    return Cut();
                case OperationType.Copy:
                    return Copy();
                case OperationType.Paste:	
                    MainMenuOp = true;
                    success = Paste();
                    break;
                case OperationType.AddStep:
                    MainMenuOp = true;
                    success = (CreateStep(SFCStepType.Normal) != null);
                    break;
                case OperationType.AddTransition:
                    MainMenuOp = true;
                    success = (CreateTransition() != null);
                    break;
                case OperationType.AddConvergence:
                    MainMenuOp = true;
                    success = (CreateConvergence() != null);
                    break;
                case OperationType.AddDivergence:
                    MainMenuOp = true;
                    success = (CreateDivergence() != null);
                    break;
                case OperationType.AddSSConvergence:
                    MainMenuOp = true;
                    success = (CreateSSConvergence() != null);
                    break;
                case OperationType.AddSSDivergence:
                    MainMenuOp = true;
                    success = (CreateSSDivergence() != null);
                    break;
                case OperationType.AddConnector:
                    MainMenuOp = true;
                    DrawConnector();
                    success = true;
                    break;
                case OperationType.AddStepAndTransition:
                    MainMenuOp = true;
                    success = (CreateStepTransition() != null);
                    break;
                case OperationType.AddTransitionAndStep:
                    MainMenuOp = true;
                    success = (CreateTransitionStep() != null);
                    break;
                case OperationType.AddConvergentTransitionAbove:
                    MainMenuOp = true;
                    success = (InsertConvergentTransitionAbove() != null);
                    break;
                case OperationType.AddSSConvergentStepAbove:
                    MainMenuOp = true;
                    success = (InsertSSConvergentStepAbove() != null);
                    break;
                case OperationType.TidyElements:
                    TidyAllElementPositions(false);
                    return true;
                case OperationType.TidyDescendantElements:
                    TidyDescendantElementPositions();
                    return true;
                case OperationType.ValidateSFC:
                    ValidateSFC();
                    return true;
                case OperationType.ExportXML:
                    ExportToXML();
                    return true;
                case OperationType.ImportXML:
                    ImportFromXML();
                    return true;
                case OperationType.ActionEditor:
                    return true;
                case OperationType.Find:
                    Find();
                    break;
                case OperationType.FindNext:
                    FindNext();
                    break;
                case OperationType.FindReplace:
                    FindReplace();
                    break;
                case OperationType.DisplayST:
                    DisplayAsST();
                    break;
                case OperationType.DisplayXML:
                    DisplayAsXML();
                    break;
                case OperationType.AddConnectionFrom:
                    ConnectFrom();
                    break;
                case OperationType.AddConnectionTo:
                    ConnectTo();
                    break;
                case OperationType.DeleteConnectionFrom:
                    DeleteConnectionFrom();
                    break;
                case OperationType.DeleteConnectionTo:
                    DeleteConnectionTo();
                    break;
                case OperationType.TidyBeforeClose:
                    return TidyBeforeClose();
                case OperationType.Edit:
                    success = Edit();
                    return success;
                case OperationType.MonitorOn:
                    Monitor(true);
                    return true;
                case OperationType.MonitorOff:
                    Monitor(false);
                    return true;
                case OperationType.ExportST:
                    ExportToST();
                    return true;
                case OperationType.ImportST:
                    ImportFromST();
                    return true;
                case OperationType.EditStepName:
                    EditStepName();
                    return true;
                case OperationType.EditTransitionCondition:
                    EditTransitionExpression();
                    return true;
                case OperationType.EditActionName:
                    EditActionName();
                    return true;
                case OperationType.EditActionQualifier:
                    EditActionQualifier();
                    return true;
                case OperationType.EditActionQualifierTime:
                    EditActionQualifierTime();
                    return true;
                case OperationType.EditActionIndicatorVariable:
                    EditActionIndicator();
                    return true;
                case OperationType.ClearAllElements:
                    ClearAllElements();
                    return true;
                case OperationType.BeginMultipleChanges:
                    BeginMultipleChanges();
                    return true;
                case OperationType.EndMultipleChanges:
                    EndMultipleChanges();
                    return true;
                case OperationType.InplaceEdit:
                {
                    success = IsInplaceEdit();
                    return success;
                }
                case OperationType.SelectAll:
                    SelectAll();
                    return true;
                case OperationType.AddSubchartStep:
                    MainMenuOp = true;
                    success = (CreateStep(SFCStepType.Subchart) != null);
                    break;
                case OperationType.AddEntryStep:
                    MainMenuOp = true;
                    success = (CreateStep(SFCStepType.Entry) != null);
                    break;
                case OperationType.AddReturnStep:
                    MainMenuOp = true;
                    success = (CreateStep(SFCStepType.Return) != null);
                    break;
                case OperationType.NoSelect:
                {
                    success = SetNoSelect();
                    return success;
                }
                case OperationType.ZoomIn:
                    ZoomIn();
                    return true;
                case OperationType.ZoomOut:
                    ZoomOut();
                    return true;
                case OperationType.ZoomToFit:
                    ZoomToFit();
                    return true;
                case OperationType.ResetZoom:
                    ResetZoom();
                    return true;
                case OperationType.EnableSTCallbackUpdates:
                    this.EnableSTCallbackUpdates = true;
                    return true;
                case OperationType.DisableSTCallbackUpdates:
                    this.EnableSTCallbackUpdates = false;
                    return true;
                case OperationType.EnableXMLCallbackUpdates:
                    this.EnableXmlCallbackUpdates = true;
                    return true;
                case OperationType.DisableXMLCallbackUpdates:
                    this.EnableXmlCallbackUpdates = false;
                    return true;
                case OperationType.DrawInitialSFCElements:
                    MainMenuOp = true;
                    DrawInitialSFCElements();
                    success = true;
                    break;
                case OperationType.InvokeRightButtonMenu:
                    MainMenuOp = true;
                    InvokeRightButtonMenu();
                    success = true;
                    break;
                case OperationType.ForceOn:
                    ForceOn();
                    success = true;
                    break;

                case OperationType.ForceOff:
                    ForceOff();
                    success = true;
                    break;

                case OperationType.ForceCancel:
                    ForceCancel();
                    success = true;
                    break;

                case OperationType.SetStepTimerValue:
                    SetStepTimerValue();
                    success = true;
                    break;

                case OperationType.EndInPlaceEdit:
                    EndInPlaceEdit();
                    success = true;
                    break;
            }
            MainMenuOp = false;
            return success;
        }
        /// <summary>
        /// Returns the top-left element without changing the selection or the current element; null
        /// when the chart is empty.
        /// </summary>
        public SFCElement SelectFirstElement()
        {
            return GetFirstElement(FindDirection.Down);
        }
        /// <summary>
        /// Returns the bottom-right element by the Up ordering of GetFirstElement, also without
        /// selecting it.
        /// </summary>
        public SFCElement SelectLastElement()
        {
            return GetFirstElement(FindDirection.Up);
        }

        /// <summary>
        /// Adds to the selection every visible element lying fully inside rect, or overlapping it
        /// when selectIntersecting is set, without clearing earlier selections. Returns the last
        /// such element in list order, or null when none matched; the control is repainted in
        /// either case.
        /// </summary>
        public SFCElement SelectlInRect(Rectangle rect,bool selectIntersecting)
        {
            SFCElement retVal = null;
            foreach(SFCElement el in Elements)
            {
                if (el.Visible)
                {
                    if ((rect.Contains(el.Rect) || 
                        (selectIntersecting && rect.IntersectsWith(el.Rect))))
                    {
                        el.Selected = true;
                        retVal = el;
                    }
                }
            }
            Invalidate();
            return retVal;
        }
        /// <summary>
        /// With IncludingCurrent false, the current element's selection is left as it was, neither
        /// cleared nor set.
        /// </summary>
        public void ClearSelections(bool IncludingCurrent)
        {
            foreach (SFCElement el in Elements)
            {
                if (IncludingCurrent || (el != currentElement))
                {
                    el.Selected = false;
                }
            }
        }
        public bool IsModified()
        {
            return Modified;
        }
        public void SetModified(bool modified)
        {
            this.Modified = modified;
        }

        /// <summary>
        /// Calls nest through a counter: only the outermost call disables the UI, clears all
        /// selections, saves state and turns off undo/redo. Example: two Begin calls raise the
        /// level to 2, the first End lowers it to 1 with no effect, and the second End restores
        /// everything.
        /// </summary>
        public void BeginMultipleChanges()
        {
            this.multiChangeLevel++;
            if (multiChangeLevel == 1)
            {
                this.UIEnabled = false;
                ClearSelections(true);
                SaveState();
                UndoRedoEnabled = false;
            }
        }
        public void EndMultipleChanges()
        {
            // The counter never drops below zero, so an End without a Begin still re-enables the
            // UI and undo/redo and runs UpdateAfterChange.
            if (this.multiChangeLevel > 0)
            {
                this.multiChangeLevel--;
            }
            if (this.multiChangeLevel == 0)
            {
                this.UIEnabled = true;
                this.UndoRedoEnabled = true;
                UpdateAfterChange();
            }
        }
        /// <summary>
        /// Resets each element's AlreadyProcessedCount and the CanAddConnectorCalculated flag, so
        /// the next pass that relies on them starts from zero.
        /// </summary>
        internal void ClearAlreadyProcessedFlags()
        {
            foreach (SFCElement el in Elements)
            {
                el.AlreadyProcessedCount = 0;
            }
            this.CanAddConnectorCalculated = false;
        }
        internal void ClearLoopTestCounts()
        {
            // used by the hierarchical checking routines to go through 
            // the hierarchy and clear the count information in each element
            foreach(SFCElement el in this.Elements)
            {
                el.LoopCount = 0;
            }
        }

        internal void ClearPathCounts()
        {
            // used by the hierarchical checking routine
            foreach(SFCElement el in this.Elements)
            {
                el.PathsLoopCount = 0;
            }
        }

        /// <summary>
        /// Counts every selected element, action blocks included; GetNumberMainElsSelected below
        /// leaves action blocks out.
        /// </summary>
        public int GetNumberSelected()
        {
            int selected = 0;
            foreach (SFCElement el in Elements)
            {
                if (el.Selected)
                {
                    selected++;
                }
            }
            return selected;
        }
        public int GetNumberMainElsSelected()
        {
            int selected = 0;
            foreach (SFCElement el in Elements)
            {
                if (el.Selected && !(el is SFCActionBlock))
                {
                    selected++;
                }
            }
            return selected;
        }

        /// <summary>
        /// Raises the display-changed callback only while UIEnabled is true, so nothing is reported
        /// between BeginMultipleChanges and the matching End.
        /// </summary>
        private void Fire_DisplayModified()
        {
            if(UIEnabled)
            {
                if (changedHandler != null)
                {
                    changedHandler();
                }
            }
        }

        /// <summary>
        /// Rebuilt from scratch and keyed by each element's FullName, so names changed since the
        /// last update are reflected.
        /// </summary>
        void UpdateElementIndex()
        {
            ElementIndex.Clear();
            foreach(SFCElement el in Elements)
            {
                ElementIndex.Add(el.FullName(),el);
            }
        }

        /// <summary>
        /// In read-only mode only the control's own background changes; the text box and combo box
        /// keep whatever colour they had.
        /// </summary>
        void UpdateBackgroundColour()
        {
            if (ReadOnly)
            {
                this.BackColor = readOnlyColour;
            }
            else
            {
                this.BackColor = backgroundColour;
                this.textBox1.BackColor = backgroundColour;
                this.comboBox1.BackColor = backgroundColour;
            }
        }
        /// <summary>
        /// Full refresh after an edit. It re-parents elements, refreshes symbol lists, snaps
        /// positions and rebuilds connectors and wires. It then resets per-pass counters and any
        /// connector drawing in progress, marks the control modified, captures the state as XML and
        /// rebuilds the name index. Finally it raises the change notifications and resizes the
        /// drawing area and scroll bars.
        /// </summary>
        public void UpdateAfterChange()
        {
            UpdateBackgroundColour();
            foreach (SFCElement el in Elements)
            {
                // Every element is pointed back at this control, including any added since the
                // last update.
                el.SetParent(this);
            }
            UpdateSymbolLists();
            SnapAllToGrid();

            // Connectors and wires are rebuilt after snapping, so they follow final positions; the
            // branch elements work out their leftmost connections there.
            SetConnectors();
            SetWires();

            // Cleared after the rebuild, so later passes start with zeroed counts.
            this.ClearAlreadyProcessedFlags();
            if (this.connectorDrawingStatus != ConnectorDrawingStatus.NotDrawing)
            {
                this.ResetConnectorDrawingStatus();
            }
            Fire_DisplayModified();

            // Set before SaveState and the notifications, so handlers see the control as modified.
            Modified = true;
            // The XML passed to Fire_XMLChanged comes from SaveState; when that yields no text,
            // the whole chart is serialized directly instead.
            string xml = SaveState();
            if (xml.Length == 0)
            {
                // save the information to xml
                xml = GetDataAsXml(SelectionType.All,true);
            }

            // The index is rebuilt before the notifications are raised, so a handler that looks
            // elements up by FullName sees the names as they are after this change.
            UpdateElementIndex();
            this.Invalidate();
            Fire_SymbolsChanged();
            Fire_STChanged();
            Fire_XMLChanged(xml);
            SetMaximumDrawingArea();
            SetScrollBars();
        }
    }
}
