/*
 * Empty presentation class; its attributes alone pair the WpfUi type and a COM identity with
 * OCRPlugin.
 */
using AutoMate.Plugins;
using AutoMate.Plugins.OCR;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace AutoMate.Plugins.OCR.UI
{
    /// <summary>
    /// Altering the Guid changes the COM class ID that clients rely on.
    /// </summary>
    [PluginPresentation(Ui = typeof(WpfUi))]
    [Guid("09A996F5-68D0-41A3-85DC-59AFA9DEA64E")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [PluginAttribute(DefinedBy = typeof(OCRPlugin))]
    public class OCRPluginPresentation : AmPresentation
    {
    }
}
