/*
 * Defines the message view kinds and the layout settings for a view. ILayoutInfoReader looks up a
 * layout by user name and view type, returning a status code and the layout through an out
 * parameter.
 */
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider
{
    public enum ViewType
    {
        AlarmMessageView,
        SuppressedMessageView,
        ShelvedMessageView,
        HistoricalMessageWindow
    }

    public interface ILayoutInfo
    {
        bool IsPrintAllowed { get; set; }
        bool IsExportAllowed { get; set; }
        bool IsMSTimeEnabled { get; set; }

        IList<string> AlarmAttribiutesInDetail { get; }
        IDictionary<string, string> DisplayNameMap { get; set; }
        IList<string> AlarmAttribiutes { get; }
    }

    public interface ILayoutInfoReader
    {
        UACSBuilderRtnCode GetLayoutInfo(string userName, ViewType viewType, out ILayoutInfo layoutInfo);
    }
}
