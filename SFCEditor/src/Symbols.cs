/*
 * Declares a callback that reports step, transition, subchart and used-element name lists as
 * strings.
 */
using System.Windows.Forms;

namespace SFCEditor
{
    public delegate void UpdateSFCSymbolsEventHandler(string steplist, string transitionlist, string subchartlist,
                string usedActionsList, string usedTransitionsList, string usedSubcharts, string usedBooleanActions);
}
