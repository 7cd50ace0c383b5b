// Stand-in for Microsoft.PointOfService.BasicServiceObjects.FiscalPrinterBasic, the class a fiscal
// printer service object derives from: it keeps the open/claim/enable state that a service object
// does not handle itself and checks the order of those calls. What the device does is the service
// object's own code.
using System.Reflection;

namespace Microsoft.PointOfService.BasicServiceObjects;

public abstract class FiscalPrinterBasic : FiscalPrinter
{
    private ControlState _state = ControlState.Closed;
    private bool _claimed;
    private bool _enabled;

    /// <summary>A device configured without a path gets its service object name.</summary>
    protected FiscalPrinterBasic() => DevicePath = GetType().GetCustomAttribute<ServiceObjectAttribute>()?.Name ?? "";

    public override event DirectIOEventHandler DirectIOEvent;
    public override ControlState State => _state;
    public override PowerState PowerState => PowerState.Online;
    public override bool Claimed => _claimed;

    public override bool DeviceEnabled
    {
        get => _enabled;
        set
        {
            if (!_claimed)
                throw new PosControlException("The device is not claimed.", ErrorCode.NotClaimed);
            _enabled = value;
        }
    }

    public override void Open() => _state = ControlState.Idle;

    public override void Claim(int timeout)
    {
        if (_state == ControlState.Closed)
            throw new PosControlException("The device is not open.", ErrorCode.Closed);
        _claimed = true;
    }

    public override void Release() => _claimed = _enabled = false;

    public override void Close()
    {
        Release();
        _state = ControlState.Closed;
    }
}
