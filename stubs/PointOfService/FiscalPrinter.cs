// Stand-in for Microsoft.PointOfService.FiscalPrinter, the fiscal printer as an application sees it:
// the members a service object here overrides or a caller uses. A call a device does not override
// gets the Illegal error a device gives for what it does not support.
namespace Microsoft.PointOfService;

/// <summary>
/// Gives every fiscal printer member a body that a service object can override. A get-only property
/// that is left alone answers its type's default: false for each Cap property and sensor flag, 0
/// for counts, lengths and decimal places, null for strings and arrays, and Monitor for
/// PrinterState. A property with a setter only keeps the value it was given and has no effect on
/// any printing.
/// </summary>
public abstract class FiscalPrinter : PosCommon
{
    public virtual void ClearError() => throw Unsupported();
    public virtual void ResetPrinter() => throw Unsupported();
    public virtual void BeginFiscalReceipt(bool printHeader) => throw Unsupported();
    public virtual void EndFiscalReceipt(bool printHeader) => throw Unsupported();
    public virtual void BeginNonFiscal() => throw Unsupported();
    public virtual void EndNonFiscal() => throw Unsupported();
    public virtual void PrintNormal(FiscalPrinterStations station, string data) => throw Unsupported();
    public virtual FiscalDataItem GetData(FiscalData dataItem, int optArgs) => throw Unsupported();
    public virtual void PrintRecItem(string description, decimal price, int quantity, int vatInfo, decimal unitPrice, string unitName) => throw Unsupported();
    public virtual void PrintRecItemAdjustment(FiscalAdjustment adjustmentType, string description, decimal amount, int vatInfo) => throw Unsupported();
    public virtual void PrintRecMessage(string message) => throw Unsupported();
    public virtual void PrintRecTaxId(string taxId) => throw Unsupported();
    public virtual void PrintRecTotal(decimal total, decimal payment, string description) => throw Unsupported();
    public virtual void PrintRecSubtotalAdjustment(FiscalAdjustment adjustmentType, string description, decimal amount) => throw Unsupported();
    public virtual void PrintRecRefund(string description, decimal amount, int vatInfo) => throw Unsupported();
    public virtual string GetTotalizer(int vatId, FiscalTotalizer optArgs) => throw Unsupported();
    public virtual DateTime GetDate() => throw Unsupported();
    public virtual FiscalPrinterState PrinterState { get; }
    public virtual void PrintRecSubtotalAdjustVoid(FiscalAdjustment adjustmentType, decimal amount) => throw Unsupported();
    public virtual void PrintRecRefundVoid(string description, decimal amount, int vatInfo) => throw Unsupported();
    public virtual void PrintRecSubtotal(decimal amount) => throw Unsupported();
    public virtual void PrintRecNotPaid(string description, decimal amount) => throw Unsupported();
    public virtual void PrintRecItemAdjustmentVoid(FiscalAdjustment adjustmentType, string description, decimal amount, int vatInfo) => throw Unsupported();
    public virtual void PrintRecItemVoid(string description, decimal price, int quantity, int vatInfo, decimal unitPrice, string unitName) => throw Unsupported();
    public virtual int GetVatEntry(int vatId, int optArgs) => throw Unsupported();
    public virtual void PrintRecVoid(string description) => throw Unsupported();
    public virtual void PrintDuplicateReceipt() => throw Unsupported();
    public virtual void PrintFiscalDocumentLine(string documentLine) => throw Unsupported();
    public virtual void PrintRecCash(decimal amount) => throw Unsupported();
    public virtual void PrintReport(ReportType reportType, string startNum, string endNum) => throw Unsupported();
    public virtual void PrintXReport() => throw Unsupported();
    public virtual void PrintZReport() => throw Unsupported();
    public virtual void BeginFiscalDocument(int documentAmount) => throw Unsupported();
    public virtual void PrintRecPackageAdjustment(FiscalAdjustmentType adjustmentType, string description, IEnumerable<VatInfo> vatAdjustments) => throw Unsupported();
    public virtual void PrintRecPackageAdjustVoid(FiscalAdjustmentType adjustmentType, IEnumerable<VatInfo> vatAdjustments) => throw Unsupported();
    public virtual void BeginFixedOutput(FiscalReceiptStation station, int documentType) => throw Unsupported();
    public virtual void BeginInsertion(int timeout) => throw Unsupported();
    public virtual void BeginItemList(int vatId) => throw Unsupported();
    public virtual void BeginRemoval(int timeout) => throw Unsupported();
    public virtual void BeginTraining() => throw Unsupported();
    public virtual void EndFixedOutput() => throw Unsupported();
    public virtual void EndInsertion() => throw Unsupported();
    public virtual void EndItemList() => throw Unsupported();
    public virtual void EndRemoval() => throw Unsupported();
    public virtual void EndTraining() => throw Unsupported();
    public virtual void EndFiscalDocument() => throw Unsupported();
    public virtual void PrintFixedOutput(int documentType, int lineNumber, string data) => throw Unsupported();
    public virtual void PrintPeriodicTotalsReport(DateTime startingDate, DateTime endingDate) => throw Unsupported();
    public virtual void PrintPowerLossReport() => throw Unsupported();
    public virtual void PrintRecItemFuel(string description, decimal price, int quantity, int vatInfo, decimal unitPrice, string unitName, decimal specialTax, string specialTaxName) => throw Unsupported();
    public virtual void PrintRecItemFuelVoid(string description, decimal price, int vatInfo, decimal specialTax) => throw Unsupported();
    public virtual void SetCurrency(FiscalCurrency newCurrency) => throw Unsupported();
    public virtual void SetDate(DateTime newDate) => throw Unsupported();
    public virtual void SetHeaderLine(int lineNumber, string text, bool doubleWidth) => throw Unsupported();
    public virtual void SetPosId(string posId, string cashierId) => throw Unsupported();
    public virtual void SetStoreFiscalId(string id) => throw Unsupported();
    public virtual void SetTrailerLine(int lineNumber, string text, bool doubleWidth) => throw Unsupported();
    public virtual void SetVatTable() => throw Unsupported();
    public virtual void SetVatValue(int vatId, string vatValue) => throw Unsupported();
    public virtual void VerifyItem(string itemName, int vatId) => throw Unsupported();
    public virtual FiscalCurrency ActualCurrency { get; }
    public virtual string AdditionalHeader { get; set; }
    public virtual string AdditionalTrailer { get; set; }
    public virtual bool AsyncMode { get; set; }
    public virtual int AmountDecimalPlaces { get; }
    public virtual string ChangeDue { get; set; }
    public virtual bool CheckTotal { get; set; }
    public virtual FiscalContractorId ContractorId { get; set; }
    public virtual FiscalCountryCodes CountryCode { get; }
    public virtual FiscalDateType DateType { get; set; }
    public virtual int DescriptionLength { get; }
    public virtual bool DayOpened { get; }
    public virtual bool DuplicateReceipt { get; set; }
    public virtual FiscalErrorLevel ErrorLevel { get; }
    public virtual int ErrorOutId { get; }
    public virtual FiscalPrinterState ErrorState { get; }
    public virtual FiscalPrinterStations ErrorStation { get; }
    public virtual string ErrorString { get; }
    public virtual FiscalReceiptStation FiscalReceiptStation { get; set; }
    public virtual FiscalReceiptType FiscalReceiptType { get; set; }
    public virtual bool FlagWhenIdle { get; set; }
    public virtual bool JrnEmpty { get; }
    public virtual bool JrnNearEnd { get; }
    public virtual int MessageLength { get; }
    public virtual FiscalMessageType MessageType { get; set; }
    public virtual int NumHeaderLines { get; }
    public virtual int NumTrailerLines { get; }
    public virtual int NumVatRates { get; }
    public virtual string PostLine { get; set; }
    public virtual string[] PredefinedPaymentLines { get; }
    public virtual string PreLine { get; set; }
    /// <summary>
    /// Left alone this is 0, so PrintServer's quantity unit is 10^0 = 1, and a quantity of 3
    /// reaches PrintRecItem as 3, not scaled.
    /// </summary>
    public virtual int QuantityDecimalPlaces { get; }
    public virtual int QuantityLength { get; }
    public virtual bool RecEmpty { get; }
    public virtual bool RecNearEnd { get; }
    public virtual int RemainingFiscalMemory { get; }
    public virtual string ReservedWord { get; }
    public virtual bool SlpEmpty { get; }
    public virtual bool SlpNearEnd { get; }
    public virtual FiscalSlipSelection SlipSelection { get; set; }
    public virtual FiscalTotalizerType TotalizerType { get; set; }
    public virtual bool CapPredefinedPaymentLines { get; }
    public virtual bool CapAdditionalHeader { get; }
    public virtual bool CapAdditionalLines { get; }
    public virtual bool CapAdditionalTrailer { get; }
    public virtual bool CapAmountAdjustment { get; }
    public virtual bool CapChangeDue { get; }
    public virtual bool CapCheckTotal { get; }
    public virtual bool CapCoverSensor { get; }
    public virtual bool CapDoubleWidth { get; }
    public virtual bool CapDuplicateReceipt { get; }
    public virtual bool CapEmptyReceiptIsVoidable { get; }
    public virtual bool CapFiscalReceiptStation { get; }
    public virtual bool CapFiscalReceiptType { get; }
    public virtual bool CapFixedOutput { get; }
    public virtual bool CapHasVatTable { get; }
    public virtual bool CapIndependentHeader { get; }
    public virtual bool CapItemList { get; }
    public virtual bool CapJrnEmptySensor { get; }
    public virtual bool CapJrnNearEndSensor { get; }
    public virtual bool CapJrnPresent { get; }
    public virtual bool CapMultiContractor { get; }
    public virtual bool CapNonFiscalMode { get; }
    public virtual bool CapOnlyVoidLastItem { get; }
    public virtual bool CapOrderAdjustmentFirst { get; }
    public virtual bool CapPackageAdjustment { get; }
    public virtual bool CapPercentAdjustment { get; }
    public virtual bool CapPositiveAdjustment { get; }
    public virtual bool CapPositiveSubtotalAdjustment { get; }
    public virtual bool CapPostPreLine { get; }
    public virtual bool CapPowerLossReport { get; }
    public virtual bool CapReceiptNotPaid { get; }
    public virtual bool CapRecEmptySensor { get; }
    public virtual bool CapRecNearEndSensor { get; }
    public virtual bool CapRecPresent { get; }
    public virtual bool CapRemainingFiscalMemory { get; }
    public virtual bool CapReservedWord { get; }
    public virtual bool CapSetCurrency { get; }
    public virtual bool CapSetHeader { get; }
    public virtual bool CapSetPosId { get; }
    public virtual bool CapSetStoreFiscalId { get; }
    public virtual bool CapSetTrailer { get; }
    public virtual bool CapSetVatTable { get; }
    public virtual bool CapSlpEmptySensor { get; }
    public virtual bool CapSlpFiscalDocument { get; }
    public virtual bool CapSlpFullSlip { get; }
    public virtual bool CapSlpNearEndSensor { get; }
    public virtual bool CapSlpPresent { get; }
    public virtual bool CapSlpValidation { get; }
    public virtual bool CapSubAmountAdjustment { get; }
    public virtual bool CapSubPercentAdjustment { get; }
    public virtual bool CapSubtotal { get; }
    public virtual bool CapTotalizerType { get; }
    public virtual bool CapTrainingMode { get; }
    public virtual bool CapValidateJournal { get; }
    public virtual bool CapXReport { get; }
    public virtual bool CoverOpen { get; }
    public virtual bool TrainingModeActive { get; }
}
