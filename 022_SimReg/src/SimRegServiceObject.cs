/*
 * Simulates a fiscal printer as a POS for .NET service object, where nearly every operation only
 * writes its arguments to a per-device NLog file. State lives in plain fields: the control state
 * goes Closed to Idle on Open and back on Close. The printer state goes Monitor to FiscalReceipt
 * on BeginFiscalReceipt, to FiscalReceiptEnding on PrintRecTotal, and back to Monitor on
 * EndFiscalReceipt or ResetPrinter. The receipt and Z counters are loaded from application
 * settings in the constructor and saved back by their property setters on every change, so they
 * persist across restarts. GetData reads these counters back to the caller, and none of these
 * methods reads _claimed or DeviceEnabled before acting.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;
using NLog;

namespace SimReg
{
    /// <summary>
    /// Registers the class with POS for .NET as a FiscalPrinter under the name
    /// "SimRegServiceObject", declaring UPOS version 1.11.
    /// </summary>
    [ServiceObject(DeviceType.FiscalPrinter, "SimRegServiceObject", "SimReg Service Object", 1, 11)]
    public class SimRegServiceObject : FiscalPrinterBasic
    {
        /// <summary>
        /// Raised synchronously from DirectIO on every call, before DirectIO returns.
        /// </summary>
        public override event DirectIOEventHandler DirectIOEvent;
        //--------------------------------------------------------------
        // private
        //
        private readonly Logger _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Printer state starts in Monitor, meaning no receipt or non-fiscal document is open;
        /// PrinterState reports this field.
        /// </summary>
        private FiscalPrinterState _printerState = FiscalPrinterState.Monitor;
        /// <summary>
        /// Power starts Online and only SetErrorOffLine changes it.
        /// </summary>
        private PowerState _powerState = PowerState.Online;
        /// <summary>
        /// Control state starts Closed until Open sets it to Idle.
        /// </summary>
        private ControlState _controlState = ControlState.Closed;
        /// <summary>
        /// Set by Claim and cleared by Release, with no timeout or ownership check; Claimed reports
        /// it.
        /// </summary>
        private bool _claimed = false;

        /// <summary>
        /// Backing fields are written directly only in ReadSettings, so loading does not trigger a
        /// settings save.
        /// </summary>
        private int _receiptNumber;
        private int _zNumber;

        /// <summary>
        /// Every assignment persists immediately, and ZNumber++ reads then assigns once, so each
        /// increment costs exactly one Save.
        /// </summary>
        private int ZNumber
        {
            get { return _zNumber; }
            set
            {
                _zNumber = value;
                SimRegSettings.Default.LastZNumber = _zNumber;
                SimRegSettings.Default.Save();
            }
        }

        /// <summary>
        /// Same persistence as ZNumber; for example, a value of 4 becomes 5 and the settings file
        /// stores 5 before the call returns.
        /// </summary>
        private int ReceiptNumber
        {
            get { return _receiptNumber; }
            set
            {
                _receiptNumber = value;
                SimRegSettings.Default.LastReceiptNumber = _receiptNumber;
                SimRegSettings.Default.Save();
            }
        }

        /// <summary>
        /// SetupLog must run before the first _log call so that the separator line lands in this
        /// device's file rather than in whatever configuration existed before.
        /// </summary>
        public SimRegServiceObject()
        {
            SetupLog();

            _log.Info("===========================================");

            ReadSettings();
        }

        private void SetupLog()
        {
            var config = new NLog.Config.LoggingConfiguration();

            // Builds "<assembly folder>/Log/<DevicePath>.log"; if GetDirectoryName returns null,
            // the empty string makes Path.Combine return the relative part alone, resolved against
            // the working directory.
            var path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty , $"Log/{DevicePath}.log");

            // Rolls to a new archive each day, named by date, and keeps the file open while
            // flushing after every write, so lines are on disk even if the process dies.
            var logfile = new NLog.Targets.FileTarget("fileTarget")
            {
                FileName = path,
                Layout = "${longdate}|${level:uppercase=true:padding=-5}|${threadid}|${message}  ${exception}",
                ArchiveEvery = NLog.Targets.FileArchivePeriod.Day,
                ArchiveNumbering = NLog.Targets.ArchiveNumberingMode.Date,
                KeepFileOpen = true,
                ConcurrentWrites = false,
                AutoFlush = true
            };

            config.AddTarget(logfile);
            // Sends every level, from Trace to Fatal, to this one file.
            config.AddRuleForAllLevels(logfile);

            // Assigning LogManager.Configuration replaces the process-wide NLog setup, so every
            // logger in the process now writes here; a later instance built in the same process
            // redirects logging to its own file.
            LogManager.Configuration = config;
        }

        private void ReadSettings()
        {
            // Reads the last saved counters; at first run these are whatever defaults the settings
            // define.
            _zNumber = SimRegSettings.Default.LastZNumber;
            _receiptNumber = SimRegSettings.Default.LastReceiptNumber;
        }

        /// <summary>
        /// This renders a DirectIO argument for the log line. A null argument gives an empty
        /// string. Any array is rendered element by element, whatever its element type.
        /// </summary>
        private string ObjToString(object obj)
        {
            var strObj = string.Empty;

            if (obj != null)
            {
                // For example, an int[] {1, 2} becomes "[1, 2]", while a string "abc" is not an
                // array and is rendered as "abc".
                strObj = obj.GetType().IsArray
                    ? $"[{string.Join(", ", ((Array) obj).Cast<object>())}]"
                    : $"{obj}";
            }

            return strObj;
        }

        /// <summary>
        /// Only moves the control state to Idle; no device or connection is touched, so Open cannot
        /// fail here.
        /// </summary>
        public override void Open()
        {
            _controlState = ControlState.Idle;

            _log.Info($"Open(): State[{_controlState}]");
        }

        /// <summary>
        /// The timeout is logged and ignored; the claim succeeds immediately even if already
        /// claimed.
        /// </summary>
        public override void Claim(int claimTimeout)
        {
            _log.Info($"Claim(): claimTimeout[{claimTimeout}]");
            _claimed = true;
        }

        /// <summary>
        /// Clears the claim flag without changing control or printer state.
        /// </summary>
        public override void Release()
        {
            _log.Info($"Release()");
            _claimed = false;
        }

        /// <summary>
        /// Returns control state to Closed but leaves printer state, power state and the claim flag
        /// as they were.
        /// </summary>
        public override void Close()
        {
            _controlState = ControlState.Closed;

            _log.Info($"Close(): State[{_controlState}]");
        }

        /// <summary>
        /// Only logs, so an Error control state set by SetErrorOffLine remains after this call.
        /// </summary>
        public override void ClearError()
        {
            _log.Info($"ClearError()");
        }

        /// <summary>
        /// Abandons any open receipt or non-fiscal document by forcing Monitor; the receipt counter
        /// is not incremented.
        /// </summary>
        public override void ResetPrinter()
        {
            _log.Info($"ResetPrinter()");
            _printerState = FiscalPrinterState.Monitor;
        }

        /// <summary>
        /// Every command answers with status 0 and a single empty string, whatever command, data or
        /// object is passed; obj is only rendered into the log line.
        /// </summary>
        public override DirectIOData DirectIO(int command, int data, object obj)
        {
            _log.Info($"DirectIO(): command[{command}] data[{data}] object[{ObjToString(obj)}]");

            var param = new DirectIOData(0, new[] {""});

            // The event carries event number 0, data 0 and the command number as its object, so
            // handlers can tell which command was issued.
            var eventArgs = new DirectIOEventArgs(0, 0, command);
            DirectIOEvent?.Invoke(this, eventArgs);

            return param;
        }

        /// <summary>
        /// Runs an action and turns its outcome into DirectIO data: success gives 0 with one empty
        /// string, and failure is logged and returned as a PosControlException object instead of
        /// being thrown.
        /// </summary>
        private DirectIOData ExecuteDirectIOCommand(Action command)
        {
            try
            {
                command.Invoke();
                return new DirectIOData(0, new[] {""});
            }
            catch (Exception ex)
            {
                _log.Error($"DirectIO(): {ex}");
                // The message is prefixed "0|" with ErrorCode.Extended and extended code 0, the
                // same shape EndFiscalReceipt uses when it wraps exceptions.
                return new DirectIOData(0,
                    new PosControlException($"0|{ex.Message}", ErrorCode.Extended, 0));
            }
        }

        /// <summary>
        /// The header flag is only logged, and the state is set without checking whether a receipt
        /// is already open.
        /// </summary>
        public override void BeginFiscalReceipt(bool printHeader)
        {
            _log.Info($"BeginFiscalReceipt(): printHeader[{printHeader}]");
            _printerState = FiscalPrinterState.FiscalReceipt;
        }

        /// <summary>
        /// Closes the receipt and counts it even if PrintRecTotal was never called.
        /// </summary>
        public override void EndFiscalReceipt(bool printHeader)
        {
            _log.Info($"EndFiscalReceipt(): printHeader[{printHeader}]");
            _printerState = FiscalPrinterState.Monitor;
            // The counter is incremented and saved before GetStatus runs, so a receipt is counted
            // even when the status step throws.
            ReceiptNumber++;
            try
            {
                GetStatus();
            }
            catch (PosControlException pex)
            {
                _log.Error($"EndFiscalReceipt(): {pex}");
                throw;
            }
            catch (Exception ex)
            {
                _log.Error($"EndFiscalReceipt(): {ex}");
                // Any other exception is rewrapped as ErrorCode.Extended with the message prefixed
                // "0|".
                throw new PosControlException($"0|{ex.Message}", ErrorCode.Extended, 0);
            }

        }

        /// <summary>
        /// Sets printer state to NonFiscal until EndNonFiscal or ResetPrinter returns it to
        /// Monitor; no counter changes.
        /// </summary>
        public override void BeginNonFiscal()
        {
            _log.Info($"BeginNonFiscal()");
            _printerState = FiscalPrinterState.NonFiscal;
        }

        public override void EndNonFiscal()
        {
            _log.Info($"EndNonFiscal()");
            _printerState = FiscalPrinterState.Monitor;
        }

        /// <summary>
        /// Text is only logged; the station value is not checked against any capability.
        /// </summary>
        public override void PrintNormal(FiscalPrinterStations station, string data)
        {
            _log.Info($"PrintNormal(): station[{station}] data[{data}]");
        }

        private void GetStatus()
        {
        }

        /// <summary>
        /// Puts the control state into Error and power into Offline; Open later restores Idle, but
        /// power stays Offline since nothing in this class sets it back.
        /// </summary>
        private void SetErrorOffLine()
        {
            _controlState = ControlState.Error;
            _powerState = PowerState.Offline;

            _log.Info($"SetErrorOffLine(): State[{_controlState}] PowerState[{_powerState}]");
        }

        /// <summary>
        /// optArgs is ignored; any dataItem without a case falls through and returns an empty
        /// string.
        /// </summary>
        public override FiscalDataItem GetData(FiscalData dataItem, int optArgs)
        {
            _log.Info($"GetData(): dataItem[{dataItem}]");

            var data = string.Empty;

            switch (dataItem)
            {
                case FiscalData.PrinterId:
                    GetStatus();
                    data = "SimReg" + Assembly.GetExecutingAssembly().GetName().Version.ToString().Replace(".", "");
                    break;
                case FiscalData.Firmware:
                    data = "";
                    break;
                case FiscalData.FiscalReceipt:
                    // This is the number of receipts ended since the last Z report, since
                    // PrintZReport resets it to 0.
                    data = ReceiptNumber.ToString();
                    break;
                // Daily total and refund totals are fixed at "0" because no amounts are
                // accumulated anywhere.
                case FiscalData.DailyTotal:
                    data = "0";
                    break;
                case FiscalData.Refund:
                    data = "0";
                    break;
                case FiscalData.ZReport:
                    data = ZNumber.ToString();
                    break;
            }

            _log.Info($"GetData(): {dataItem} --> [{data}]");
            // The second argument is the integer part of the item, passed as 0 here.
            return new FiscalDataItem(data, 0);
        }


        public override void PrintRecItem(string description, decimal price, int quantity, int vatInfo, decimal unitPrice, string unitName)
        {
            _log.Info($"PrintRecItem(): description[{description}] price[{price}] quantity[{quantity}] vatInfo[{vatInfo}] unitPrice[{unitPrice}] unitName[{unitName}]");
        }

        public override void PrintRecItemAdjustment(FiscalAdjustment adjustmentType, string description, decimal amount, int vatInfo)
        {
            _log.Info($"PrintRecItemAdjustment(): adjustmentType[{adjustmentType}] description[{description}] amount[{amount}] vatInfo[{vatInfo}]");
        }

        public override void PrintRecMessage(string message)
        {
            _log.Info($"PrintRecMessage(): message[{message}]");
        }

        public override void PrintRecTaxId(string taxId)
        {
            _log.Info($"PrintRecTaxId(): taxId[{taxId}]");
        }

        /// <summary>
        /// Payment is not compared with total; any call moves the printer to FiscalReceiptEnding,
        /// which only EndFiscalReceipt or ResetPrinter leaves.
        /// </summary>
        public override void PrintRecTotal(decimal total, decimal payment, string description)
        {
            _log.Info($"PrintRecTotal(): total[{total}] payment[{payment}] description[{description}]");
            _printerState = FiscalPrinterState.FiscalReceiptEnding;
        }

        public override void PrintRecSubtotalAdjustment(FiscalAdjustment adjustmentType, string description, decimal amount)
        {
            _log.Info($"PrintRecSubtotalAdjustment(): adjustmentType[{adjustmentType}] description[{description}] amount[{amount}]");
        }

        public override void PrintRecRefund(string description, decimal amount, int vatInfo)
        {
            _log.Info($"PrintRecRefund(): description[{description}] amount[{amount}] vatInfo[{vatInfo}]");
        }

        /// <summary>
        /// Returns "0" for every VAT id and totalizer, matching the fact that no item amounts are
        /// stored.
        /// </summary>
        public override string GetTotalizer(int vatId, FiscalTotalizer optArgs)
        {
            _log.Info($"GetTotalizer(): vatId[{vatId}] optArgs[{optArgs}]");
            return "0";
        }



        /// <summary>
        /// Reads the local machine clock each call; SetDate stores nothing, so the value is never
        /// offset.
        /// </summary>
        public override DateTime GetDate()
        {
            DateTime now = DateTime.Now;

            _log.Info($"GetDate() --> now[{now}]");

            return now;
        }

        /// <summary>
        /// These four read-only properties expose the state fields, so callers see exactly what the
        /// methods above last assigned.
        /// </summary>
        public override PowerState PowerState => _powerState;

        public override ControlState State => _controlState;

        public override FiscalPrinterState PrinterState => _printerState;

        public override bool Claimed => _claimed;

        public override void PrintRecSubtotalAdjustVoid(FiscalAdjustment adjustmentType, decimal amount)
        {
            _log.Info($"PrintRecSubtotalAdjustVoid(): adjustmentType[{adjustmentType}] amount[{amount}]");
        }

        public override void PrintRecRefundVoid(string description, decimal amount, int vatInfo)
        {
            _log.Info($"PrintRecRefundVoid(): description[{description}] amount[{amount}] vatInfo[{vatInfo}]");
        }

        public override void PrintRecSubtotal(decimal amount)
        {
            _log.Info($"PrintRecSubtotal(): amount[{amount}]");
        }

        public override void PrintRecNotPaid(string description, decimal amount)
        {
            _log.Info($"PrintRecNotPaid(): description[{description}] amount[{amount}]");
        }

        public override void PrintRecItemAdjustmentVoid(FiscalAdjustment adjustmentType, string description, decimal amount,
            int vatInfo)
        {
            _log.Info($"PrintRecItemAdjustmentVoid(): adjustmentType[{adjustmentType}] description[{description}] amount[{amount}] vatInfo[{vatInfo}]");
        }

        public override void PrintRecItemVoid(string description, decimal price, int quantity, int vatInfo, decimal unitPrice,
            string unitName)
        {
            _log.Info($"PrintRecItemVoid(): description[{description}] price[{price}] quantity[{quantity}] vatInfo[{vatInfo}] unitPrice[{unitPrice}] unitName[{unitName}]");
        }

        /// <summary>
        /// Reports a VAT rate of 0 for every id.
        /// </summary>
        public override int GetVatEntry(int vatId, int optArgs)
        {
            _log.Info($"GetVatEntry(): vatId[{vatId}] optArgs[{optArgs}]");
            return 0;
        }

        public override void PrintRecVoid(string description)
        {
            _log.Info($"PrintRecVoid(): description[{description}]");
        }

        public override void PrintDuplicateReceipt()
        {
            _log.Info($"PrintDuplicateReceipt()");
        }

        public override void PrintFiscalDocumentLine(string documentLine)
        {
            _log.Info($"PrintFiscalDocumentLine(): documentLine[{documentLine}]");
        }

        public override void PrintRecCash(decimal amount)
        {
            _log.Info($"PrintRecCash(): amount[{amount}]");
        }

        public override void PrintReport(ReportType reportType, string startNum, string endNum)
        {
            _log.Info($"PrintReport(): reportType[{reportType}] startNum[{startNum}] endNum[{endNum}]");
        }

        public override void PrintXReport()
        {
            _log.Info($"PrintXReport()");
        }

        /// <summary>
        /// Increments the Z counter and then resets receipts, each with its own save; for example,
        /// Z 5 with 12 receipts becomes Z 6 with 0 receipts.
        /// </summary>
        public override void PrintZReport()
        {
            _log.Info($"PrintZReport()");
            ZNumber++;
            ReceiptNumber = 0;
        }

        public override void BeginFiscalDocument(int documentAmount)
        {
            
        }

        public override void PrintRecPackageAdjustment(FiscalAdjustmentType adjustmentType, string description, IEnumerable<VatInfo> vatAdjustments)
        {
            
        }

        public override void PrintRecPackageAdjustVoid(FiscalAdjustmentType adjustmentType, IEnumerable<VatInfo> vatAdjustments)
        {
           
        }

        public override void BeginFixedOutput(FiscalReceiptStation station, int documentType)
        {
            
        }

        public override void BeginInsertion(int timeout)
        {
            
        }

        public override void BeginItemList(int vatId)
        {
            
        }

        public override void BeginRemoval(int timeout)
        {
            
        }

        public override void BeginTraining()
        {
            
        }

        public override void EndFixedOutput()
        {
            
        }

        public override void EndInsertion()
        {
            
        }

        public override void EndItemList()
        {
           
        }

        public override void EndRemoval()
        {
            
        }

        public override void EndTraining()
        {
            
        }

        public override void EndFiscalDocument()
        {
           
        }

        public override void PrintFixedOutput(int documentType, int lineNumber, string data)
        {
           
        }

        public override void PrintPeriodicTotalsReport(DateTime startingDate, DateTime endingDate)
        {
            
        }

        public override void PrintPowerLossReport()
        {
            
        }

        public override void PrintRecItemFuel(string description, decimal price, int quantity, int vatInfo, decimal unitPrice, string unitName,
            decimal specialTax, string specialTaxName)
        {
            
        }

        public override void PrintRecItemFuelVoid(string description, decimal price, int vatInfo, decimal specialTax)
        {
            
        }

        public override void SetCurrency(FiscalCurrency newCurrency)
        {
            
        }

        public override void SetDate(DateTime newDate)
        {
            
        }

        public override void SetHeaderLine(int lineNumber, string text, bool doubleWidth)
        {
           
        }

        public override void SetPosId(string posId, string cashierId)
        {
           
        }

        public override void SetStoreFiscalId(string id)
        {
           
        }

        public override void SetTrailerLine(int lineNumber, string text, bool doubleWidth)
        {
           
        }

        public override void SetVatTable()
        {
           
        }

        public override void SetVatValue(int vatId, string vatValue)
        {
           
        }

        public override void VerifyItem(string itemName, int vatId)
        {
           
        }

        /// <summary>
        /// Returns an empty string for every health-check level without inspecting any state.
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            return "";
        }

        /// <summary>
        /// Fixed to empty, and CheckHealth does not update it.
        /// </summary>
        public override string CheckHealthText => "";

        /// <summary>
        /// Get-only auto-properties without an initializer always return their type's default
        /// value.
        /// </summary>
        public override FiscalCurrency ActualCurrency { get; }
        public override string AdditionalHeader { get; set; }
        public override string AdditionalTrailer { get; set; }
        public override bool AsyncMode { get; set; }
        /// <summary>
        /// Amounts are declared with 2 decimal places, so 12.34 is a valid amount.
        /// </summary>
        public override int AmountDecimalPlaces { get; } = 2;
        public override string ChangeDue { get; set; }
        public override bool CheckTotal { get; set; }
        public override FiscalContractorId ContractorId { get; set; }
        public override FiscalCountryCodes CountryCode { get; }
        public override FiscalDateType DateType { get; set; }
        /// <summary>
        /// A zero description length is reported, although PrintRecItem logs descriptions of any
        /// length.
        /// </summary>
        public override int DescriptionLength { get; } = 0;
        /// <summary>
        /// The setter only stores the flag; no method consults it before acting.
        /// </summary>
        public override bool DeviceEnabled { get; set; } = false;
        public override bool DayOpened { get; }
        public override bool DuplicateReceipt { get; set; }
        public override FiscalErrorLevel ErrorLevel { get; }
        public override int ErrorOutId { get; }
        public override FiscalPrinterState ErrorState { get; }
        public override FiscalPrinterStations ErrorStation { get; }
        public override string ErrorString { get; }
        public override FiscalReceiptStation FiscalReceiptStation { get; set; }
        public override FiscalReceiptType FiscalReceiptType { get; set; }
        public override bool FlagWhenIdle { get; set; }
        public override bool JrnEmpty { get; }
        public override bool JrnNearEnd { get; }
        /// <summary>
        /// Reports a 40-character limit for messages, but PrintRecMessage does not truncate or
        /// check length.
        /// </summary>
        public override int MessageLength { get; } = 40;
        public override FiscalMessageType MessageType { get; set; }
        public override int NumHeaderLines { get; }
        public override int NumTrailerLines { get; }
        public override int NumVatRates { get; }
        public override string PostLine { get; set; }
        /// <summary>
        /// An empty array, not null, so callers can enumerate it safely without a null check.
        /// </summary>
        public override string[] PredefinedPaymentLines { get; } = new string[0];
        public override string PreLine { get; set; }
        /// <summary>
        /// Sealed, so a subclass cannot change the reported 3 quantity decimal places; a quantity
        /// of 1.5 would be expressed as 1500.
        /// </summary>
        public override sealed int QuantityDecimalPlaces { get; } = 3;
        public override int QuantityLength { get; }
        public override bool RecEmpty { get; }
        public override bool RecNearEnd { get; }
        public override int RemainingFiscalMemory { get; }
        public override string ReservedWord { get; }
        public override bool SlpEmpty { get; }
        public override bool SlpNearEnd { get; }
        public override FiscalSlipSelection SlipSelection { get; set; }
        public override FiscalTotalizerType TotalizerType { get; set; }
        /// <summary>
        /// This is the only capability reported as true, and PredefinedPaymentLines stays empty.
        /// </summary>
        public override bool CapPredefinedPaymentLines { get; } = true;
        /// <summary>
        /// Every capability from here down is a constant false, so clients that check capabilities
        /// will avoid the matching optional calls.
        /// </summary>
        public override bool CapAdditionalHeader => false;
        public override bool CapAdditionalLines => false;
        public override bool CapAdditionalTrailer => false;
        public override bool CapAmountAdjustment => false;
        public override bool CapChangeDue => false;
        public override bool CapCheckTotal => false;
        public override bool CapCoverSensor => false;
        public override bool CapDoubleWidth => false;
        public override bool CapDuplicateReceipt => false;
        public override bool CapEmptyReceiptIsVoidable => false;
        public override bool CapFiscalReceiptStation => false;
        public override bool CapFiscalReceiptType => false;
        public override bool CapFixedOutput => false;
        public override bool CapHasVatTable => false;
        public override bool CapIndependentHeader => false;
        public override bool CapItemList => false;
        public override bool CapJrnEmptySensor => false;
        public override bool CapJrnNearEndSensor => false;
        public override bool CapJrnPresent => false;
        public override bool CapMultiContractor => false;
        public override bool CapNonFiscalMode => false;
        public override bool CapOnlyVoidLastItem => false;
        public override bool CapOrderAdjustmentFirst => false;
        public override bool CapPackageAdjustment => false;
        public override bool CapPercentAdjustment => false;
        public override bool CapPositiveAdjustment => false;
        public override bool CapPositiveSubtotalAdjustment => false;
        public override bool CapPostPreLine => false;
        public override bool CapPowerLossReport => false;
        public override bool CapReceiptNotPaid => false;
        public override bool CapRecEmptySensor => false;
        public override bool CapRecNearEndSensor => false;
        public override bool CapRecPresent => false;
        public override bool CapRemainingFiscalMemory => false;
        public override bool CapReservedWord => false;
        public override bool CapSetCurrency => false;
        public override bool CapSetHeader => false;
        public override bool CapSetPosId => false;
        public override bool CapSetStoreFiscalId => false;
        public override bool CapSetTrailer => false;
        public override bool CapSetVatTable => false;
        public override bool CapSlpEmptySensor => false;
        public override bool CapSlpFiscalDocument => false;
        public override bool CapSlpFullSlip => false;
        public override bool CapSlpNearEndSensor => false;
        public override bool CapSlpPresent => false;
        public override bool CapSlpValidation => false;
        public override bool CapSubAmountAdjustment => false;
        public override bool CapSubPercentAdjustment => false;
        public override bool CapSubtotal => false;
        public override bool CapTotalizerType => false;
        public override bool CapTrainingMode => false;
        public override bool CapValidateJournal => false;
        public override bool CapXReport => false;
        /// <summary>
        /// The cover is always reported closed and training mode always inactive, whatever
        /// BeginTraining or EndTraining were called with.
        /// </summary>
        public override bool CoverOpen => false;
        public override bool TrainingModeActive => false;
    }
}
