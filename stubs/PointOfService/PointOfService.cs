// Stand-in for the POS for .NET runtime (Microsoft.PointOfService), which no registry serves: the
// types, members and constants that the fiscal-printer code here uses, no more. Devices are service
// objects found by PosExplorer (PosExplorer.cs); their behaviour is their own code.
namespace Microsoft.PointOfService;

public static class DeviceType
{
    public const string FiscalPrinter = "FiscalPrinter";
}

public enum ControlState { Closed, Idle, Error }

public enum PowerState { Online, Offline }

public enum ErrorCode { Closed = 101, NotClaimed = 103, Illegal = 106, Extended = 114 }

public enum FiscalPrinterState { Monitor, FiscalReceipt, FiscalReceiptEnding, NonFiscal }

public enum FiscalData { DailyTotal, FiscalReceipt, Refund, ZReport, PrinterId, Firmware }

// Used only as parameter and property types by the code here.
public enum HealthCheckLevel { }
public enum FiscalPrinterStations { }
public enum FiscalAdjustment { }
public enum FiscalAdjustmentType { }
public enum FiscalTotalizer { }
public enum ReportType { }
public enum FiscalReceiptStation { }
public enum FiscalCurrency { }
public enum FiscalContractorId { }
public enum FiscalCountryCodes { }
public enum FiscalDateType { }
public enum FiscalErrorLevel { }
public enum FiscalMessageType { }
public enum FiscalSlipSelection { }
public enum FiscalTotalizerType { }
public enum FiscalReceiptType { }
public class VatInfo { }

public struct FiscalDataItem
{
    public FiscalDataItem(string data, int optionalArgument)
    {
        Data = data;
    }

    public string Data { get; }
}

public struct DirectIOData
{
    public DirectIOData(int data, object obj)
    {
        Data = data;
        Object = obj;
    }

    public int Data { get; }
    public object Object { get; }
}

public class DirectIOEventArgs : EventArgs
{
    public DirectIOEventArgs(int eventNumber, int data, object obj) => Object = obj;

    public object Object { get; }
}

public delegate void DirectIOEventHandler(object sender, DirectIOEventArgs e);

public class PosControlException : Exception
{
    public PosControlException(string message, ErrorCode errorCode, int errorCodeExtended = 0) : base(message)
    {
        ErrorCode = errorCode;
        ErrorCodeExtended = errorCodeExtended;
    }

    public ErrorCode ErrorCode { get; }
    public int ErrorCodeExtended { get; }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class ServiceObjectAttribute : Attribute
{
    public ServiceObjectAttribute(string deviceType, string name, string description, int uposMajorVersion, int uposMinorVersion)
    {
        DeviceType = deviceType;
        Name = name;
    }

    public string DeviceType { get; }
    public string Name { get; }
}

public abstract class PosDevice
{
}

/// <summary>What every device offers an application: open, claim, enable, DirectIO.</summary>
public abstract class PosCommon : PosDevice
{
    public abstract event DirectIOEventHandler DirectIOEvent;
    public abstract ControlState State { get; }
    public abstract PowerState PowerState { get; }
    public abstract bool Claimed { get; }
    public abstract bool DeviceEnabled { get; set; }
    public virtual string DevicePath { get; set; } = "";
    public abstract void Open();
    public abstract void Claim(int timeout);
    public abstract void Release();
    public abstract void Close();
    public abstract DirectIOData DirectIO(int command, int data, object obj);
    public virtual string CheckHealth(HealthCheckLevel level) => throw Unsupported();
    public virtual string CheckHealthText { get; }

    /// <summary>What a device answers to a call it does not support.</summary>
    protected static PosControlException Unsupported() => new("The device does not support this call.", ErrorCode.Illegal);
}
