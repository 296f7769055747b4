// Small working replacement of the company's channel server for this client: the shapes of channel-data.json and of the replies.
using System.Collections.Generic;

namespace ChannelServer
{
    /// <summary>channel-data.json, read once at start.</summary>
    public class ChannelData
    {
        public List<UserData> Users { get; set; } = new();
        public List<MenuData> Menus { get; set; } = new();
        public List<OrderData> Orders { get; set; } = new();
        public string Regex { get; set; }
        public List<MessageData> Messages { get; set; } = new();
        public List<FixCategoryData> FixCategories { get; set; } = new();
        public VersionData LatestVersion { get; set; }
    }

    /// <summary>A sign-in account; everything but Account and Password is the user the client receives.</summary>
    public class UserData
    {
        public string Account { get; set; }
        public string Password { get; set; }
        public string NickName { get; set; }
        public string UserCode { get; set; }
        public string SiteCode { get; set; }
        public string SiteName { get; set; }
        public string Name { get; set; }
        public int UserID { get; set; }
        public int ProvinceID { get; set; }
        public int CityID { get; set; }
        public bool TransportCenter { get; set; }

        public object ToReply() => new { NickName, UserCode, SiteCode, SiteName, Name, UserID, ProvinceID, CityID, TransportCenter };
    }

    /// <summary>A menu row (the client's FormMenuModel).</summary>
    public class MenuData
    {
        public string Title { get; set; }
        public string PicName { get; set; }
        public string HoverPicName { get; set; }
        public string FormName { get; set; }
        public string Tips { get; set; }
    }

    /// <summary>A delivery order (the client's DeliveryOrderModel).</summary>
    public class OrderData
    {
        public string DeliveryOrderNumber { get; set; }
        public string LinkSiteCode { get; set; }
        public string OriginCode { get; set; }
        public string DestinationCode { get; set; }
        public string DestinationName { get; set; }
        public int Type { get; set; }
        public int Num { get; set; }
        public bool FlagTrayNoBlank { get; set; }
    }

    /// <summary>An OA message; the list sends id, title, time, the detail adds content.</summary>
    public class MessageData
    {
        public string id { get; set; }
        public string title { get; set; }
        public string time { get; set; }
        public string content { get; set; }
    }

    public class FixCategoryData
    {
        public int id { get; set; }
        public string rfidExceptionType { get; set; }
    }

    /// <summary>The latest client version (the client's VersionEntity without the upgrade flag).</summary>
    public class VersionData
    {
        public bool force { get; set; }
        public string editionNum { get; set; }
        public string downloadAddress { get; set; }
        public string updateExplain { get; set; }
        public string hashcode { get; set; }
        public int editionMark { get; set; }
    }

    /// <summary>One uploaded tag (the client's BatchUploadModel).</summary>
    public class BatchUploadData
    {
        public string batchNo { get; set; }
        public string rfid { get; set; }
        public string pdaVersion { get; set; }
        public string pdaSn { get; set; }
        public string trayNo { get; set; }
        public string scanManCode { get; set; }
        public string siteCode { get; set; }
        public string nextSiteCode { get; set; }
        public string scanDate { get; set; }
        public int type { get; set; }
        public int RfidExceptionTypeId { get; set; }
    }
}
