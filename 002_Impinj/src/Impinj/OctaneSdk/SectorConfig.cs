using System.Collections.Generic;

namespace Impinj.OctaneSdk
{
public class SectorConfig
  {
    ///<summary>
    ///Constructor
    ///</summary>
    public SectorConfig()
    {
      // Empty constructor
    }

    /// <summary>
    /// Receive sensitivity to target during sector tag singulation
    /// </summary>
    public double RxSensitivityInDbm
    {
      get { return mRxSensitivityInDbm; }
      // Any assignment, zero included, turns the maximum off, so whichever of the two properties
      // is set last wins.
      set { mRxSensitivityInDbm = value; mUseMaxRxSensitivity = false; }
    }

    /// <summary>
    // Invariant: MaxRxSensitivity may be true only if RxSensitivityInDbm is 0
    /// </summary>
    public bool MaxRxSensitivity
    {
      get { return mUseMaxRxSensitivity; }
      // Turning the maximum on zeroes the explicit value; turning it off leaves that value at zero
      // rather than restoring the earlier one.
      set { mUseMaxRxSensitivity = value; if (value == true) mRxSensitivityInDbm = 0; }
    }

    /// <summary>
    /// Power sector uses singulate tags
    /// </summary>
    public double TxPowerInDbm
    {
      get { return mTxPowerInDbm; }
      set { mTxPowerInDbm = value; mUseMaxTxPower = false; }
    }

    /// <summary>
    // Invariant: MaxTxPower may be true only if TxPowerInDbm is 0
    /// </summary>
    public bool MaxTxPower
    {
      get { return mUseMaxTxPower; }
      // Same rule as MaxRxSensitivity, applied to TxPowerInDbm.
      set { mUseMaxTxPower = value; if (value == true) mTxPowerInDbm = 0; }
    }

    /// <summary>
    /// List of frequencies singulate tags  hops through
    /// </summary>
    public List<double> TxFrequenciesInMhz
    {
      get { return mTxFrequenciesInMhz; }
      set { mTxFrequenciesInMhz = value; }
    }

    /// <summary>
    /// SectorId
    /// </summary>
    public ushort SectorId
    {
      get { return mSectorId; }
      set { mSectorId = value; }
    }

    private double mRxSensitivityInDbm;
    private double mTxPowerInDbm;
    private bool mUseMaxRxSensitivity;
    private bool mUseMaxTxPower;
    private ushort mSectorId;
    /// <summary>
    /// Null until assigned. The setter keeps the caller's own list, so later edits to it show here.
    /// </summary>
    private List<double> mTxFrequenciesInMhz;
  }
}
