/*
 * Holds what a message view needs from its layout: print and CSV export permissions, millisecond
 * timestamps, the column attributes, the detail pane attributes and display names for attributes.
 * The parameterless constructor gives permissive, empty settings, which LayoutInfoReader fills
 * from the layout file. The ViewType constructor gives the built-in defaults that LayoutInfoReader
 * returns when the file is empty or cannot be used.
 */
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider
{
   public class LayoutInfo : ILayoutInfo
   {
      public bool IsMSTimeEnabled { get; set; }
      public bool IsPrintAllowed { get; set; } = true;
      public bool IsExportAllowed { get; set; } = true;
      public IList<string> AlarmAttribiutesInDetail { get; set; } = new List<string>();
      public IList<string> AlarmAttribiutes { get; set; } = new List<string>();
      public IDictionary<string, string> DisplayNameMap { get; set; } = new Dictionary<string, string>();

      /// <summary>
      /// Default column lists per view type: every view starts with Timestamp and Message, and the
      /// shelved and suppressed views add their own columns. The static name fields below are
      /// already set when this instance initializer runs, even though they are declared later.
      /// </summary>
      private readonly Dictionary<ViewType, List<string>> defaultAttributesMap = new Dictionary<ViewType, List<string>>
      {
         { ViewType.AlarmMessageView, new List<string> { AlarmAttribute_Name_Timestamp, AlarmAttribute_Name_Message } },
         { ViewType.HistoricalMessageWindow, new List<string> { AlarmAttribute_Name_Timestamp, AlarmAttribute_Name_Message } },
         { ViewType.ShelvedMessageView, new List<string> { AlarmAttribute_Name_Timestamp, AlarmAttribute_Name_Message, AlarmAttribute_Name_ShelfName, AlarmAttribute_Name_ShelvingType, AlarmAttribute_Name_ShelvingTime, AlarmAttribute_Name_RemainTime } },
         { ViewType.SuppressedMessageView, new List<string> { AlarmAttribute_Name_Timestamp, AlarmAttribute_Name_Message, AlarmAttribute_Name_GroupUnderSuppressing } }
      };
      private readonly List<string> defaultAttributesInDetail = new List<string> { AlarmAttribute_Name_Timestamp, AlarmAttribute_Name_Message };

      private static readonly string AlarmAttribute_Name_Timestamp = "Timestamp";
      private static readonly string AlarmAttribute_Name_Message = "Message";
      private static readonly string AlarmAttribute_Name_GroupUnderSuppressing = "GroupUnderSuppressing";
      private static readonly string AlarmAttribute_Name_ShelfName = "ShelfName";
      private static readonly string AlarmAttribute_Name_ShelvingType = "ShelvingType";
      private static readonly string AlarmAttribute_Name_ShelvingTime = "ShelvingTime";
      private static readonly string AlarmAttribute_Name_RemainTime = "RemainingTime";
      private readonly string Language_Japanese = "ja-JP";

      public LayoutInfo() { }

      public LayoutInfo(ViewType type)
      {
         // Indexing the map throws KeyNotFoundException for a ViewType without an entry. The lists
         // are this instance's own fields, so changing them on one LayoutInfo leaves other
         // instances alone.
         AlarmAttribiutes = defaultAttributesMap[type];
         AlarmAttribiutesInDetail = defaultAttributesInDetail;
         SetDisplayMap(type);
      }

      /// <summary>
      /// Adds the same seven names whatever the view type, so the map also covers attributes the
      /// view does not show. Add throws on a repeated key, so this runs only once per instance,
      /// from the constructor.
      /// </summary>
      private void SetDisplayMap(ViewType type)
      {
         DisplayNameMap.Add(AlarmAttribute_Name_Timestamp, "Timestamp");
         DisplayNameMap.Add(AlarmAttribute_Name_Message, "Message");
         DisplayNameMap.Add(AlarmAttribute_Name_ShelfName, "Shelf Name");
         DisplayNameMap.Add(AlarmAttribute_Name_ShelvingType, "Shelving Type");
         DisplayNameMap.Add(AlarmAttribute_Name_ShelvingTime, "Shelving Time");

         // Exact culture name match: ja-JP gets Japanese text for the two localized names, and
         // every other culture, including other Japanese cultures, gets English.
         if (System.Globalization.CultureInfo.CurrentCulture.Name == Language_Japanese)
         {
            DisplayNameMap.Add(AlarmAttribute_Name_RemainTime, "残り時間");
            DisplayNameMap.Add(AlarmAttribute_Name_GroupUnderSuppressing, "Suppression状態のGroup");
         }
         else
         {
            DisplayNameMap.Add(AlarmAttribute_Name_RemainTime, "Remaining Time");
            DisplayNameMap.Add(AlarmAttribute_Name_GroupUnderSuppressing, "Group under Suppression");
         }
      }
   }
}
