using System;

namespace Solvorio.Common;

/// <summary>
/// Used for [peint setting] form to keep and retrieve data
/// </summary>
public class CalrenorPrintSetting
{
    /// <summary>
    /// Printer Name for Thermal Printer 
    /// </summary>
    public static string ThermalPrinter { get => ClientParam.GetParam("thermalPrinter"); set => ClientParam.SetParam("thermalPrinter", Convert.ToString(value)); }
   
    /// <summary>
    /// Printer Copy Count for Thermal Printer 
    /// </summary>

    public static int ThermalPrinterCount { get => ClientParam.GetIntParam("thermalPrinterNo"); set => ClientParam.SetParam("thermalPrinterNo", Convert.ToString(value)); }

    /// <summary>
    /// Printer Inplace Extension Copy Count for Thermal Printer 
    /// </summary>
    public static int ThermalPrinterInPlaceExtCount { get => ClientParam.GetIntParam("thermalPrinterInPlaceExtNo"); set => ClientParam.SetParam("thermalPrinterInPlaceExtNo", Convert.ToString(value)); }

    /// <summary>
    /// Printer Width Paper for Thermal Printer 
    /// </summary>
    public static int ThermalPrinterWidth { get { int w = ClientParam.GetIntParam("thermalPrinterWidth"); if (w == 0)w = 70; return w; } set => ClientParam.SetParam("thermalPrinterWidth", Convert.ToString(value)); }

    /// <summary>
    /// Printer Inplace Extension Copy Count for Thermal Printer 2
    /// </summary>
    public static int ThermalPrinter2InPlaceExtCount { get => ClientParam.GetIntParam("thermalPrinter2InPlaceExtNo"); set => ClientParam.SetParam("thermalPrinter2InPlaceExtNo", Convert.ToString(value)); }

    /// <summary>
    /// Printer Width Paper for Thermal Printer 2
    /// </summary>
    public static int ThermalPrinter2Width { get { int w = ClientParam.GetIntParam("thermalPrinter2Width"); if (w == 0)w = 70; return w; } set => ClientParam.SetParam("thermalPrinter2Width", Convert.ToString(value)); }

    /// <summary>
    /// Printer Name for Thermal2 Printer 
    /// </summary>
    public static string ThermalPrinter2 { get => ClientParam.GetParam("thermalPrinter2"); set => ClientParam.SetParam("thermalPrinter2", Convert.ToString(value)); }

    /// <summary>
    /// Printer Copy Count for Thermal2 Printer 
    /// </summary>

    public static int ThermalPrinter2Count { get => ClientParam.GetIntParam("thermalPrinter2No"); set => ClientParam.SetParam("thermalPrinter2No", Convert.ToString(value)); }

}
