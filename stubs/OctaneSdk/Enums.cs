// Stand-in for the Impinj Octane SDK's enumerations (no SDK here): only the members 002 and the client
// name. Where a number matters it is pinned below; the field-only enums have no named member because
// nothing names one.
namespace Impinj.OctaneSdk
{
    /// <summary>
    /// Reader modes. The numbers are what a mode is stored as: ReaderConfig.ReadModel keeps them
    /// (FrmConfigure's reset writes 1002) and UHFReaderDLL's uhfReadMode lines up with them.
    /// </summary>
    public enum ReaderMode
    {
        MaxThroughput = 0,
        Hybrid = 1,
        DenseReaderM4 = 2,
        DenseReaderM8 = 3,
        MaxMiller = 4,
        DenseReaderM4Two = 5,
        AutoSetDenseReader = 1000,
        AutoSetDenseReaderDeepScan = 1002,
        AutoSetStaticFast = 1003,
        AutoSetStaticDRM = 1004,
        AutoSetCustom = 1005,
    }

    /// <summary>
    /// Search modes. ReaderConfig.SearchModel keeps the number (FrmConfigure's reset writes 1) and
    /// UHFReaderDLL's uhfSerchMode lines up with it.
    /// </summary>
    public enum SearchMode
    {
        ReaderSelected = 0,
        SingleTarget = 1,
        DualTarget = 2,
        TagFocus = 3,
        SingleTargetReset = 5,
        DualTargetBtoASelect = 6,
    }

    public enum ReaderModel
    {
        SpeedwayR120,
        SpeedwayR220,
        SpeedwayR420,
        XPortal,
        XArrayWM,
        XArrayEAP,
        XArray,
        XSpan,
    }

    public enum CommunicationsStandardType
    {
        US_FCC_Part_15,
        ETSI_302_208,
        ETSI_300_220,
        Australia_LIPD_1W,
        Australia_LIPD_4W,
        Japan_ARIB_STD_T89,
        Hong_Kong_OFTA_1049,
        Taiwan_DGT_LP0002,
        Korea_MIC_Article_5_2,
    }

    public enum TagModelName
    {
        Other,
        Monza4QT,
        Monza4U,
        Monza4E,
        Monza4D,
        Monza5,
        Monza5U,
        MonzaX_2K_Dura,
        MonzaX_8K_Dura,
        MonzaR6,
        MonzaR6_P,
        MonzaR6_A,
        MonzaS6_C,
    }

    /// <summary>
    /// Outcome of one reader shell command.
    /// </summary>
    public enum RShellCmdStatus
    {
        Unknown,
        Success,
        Failure,
    }

    /// <summary>
    /// How RShellEngine reaches the reader shell.
    /// </summary>
    public enum RShellConnectionType
    {
        Telnet,
        Ssh,
    }

    public enum DirectionFieldOfView
    {
        ReaderSelected,
    }

    public enum DirectionMode
    {
        HighPerformance,
    }

    public enum LockType
    {
        None,
    }

    // Field-only enums: the code only declares fields and properties of these types.
    public enum DirectionReportType { }
    public enum DirectionTagPopulationStatus { }
    public enum LocationReportType { }
    public enum AntennaEventType { }
    public enum HubConnectedStatus { }
    public enum HubFaultStatus { }
    public enum KillResultStatus { }
    public enum LockResultStatus { }
    public enum MarginReadResult { }
    public enum BlockPermalockResult { }
    public enum QtGetConfigResultStatus { }
    public enum QtDataProfile { }
    public enum QtAccessRange { }
    public enum RoSpecEventType { }
    public enum ReportMode { }
}
