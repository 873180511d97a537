/*
 * Resolves a session's printer by reading the printer store with the session's PrinterId and
 * PrinterVendorSource, or yields null when the session has no id. The OrDefault variant falls back
 * to the stored printer whose Id is PrinterService.ComposerA4PrinterGuid.
 */
using Aura2.Aura.Util.Extensions;
using Aura2.SettingsDB.Settings;
using System;
using System.Linq;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        protected virtual PrinterSettings GetPrinterBySession(SessionSettings sessionSettings)
        {
            if (sessionSettings.PrinterId is Guid pguid)
            {
                return Factory().GetSettingStore<PrinterSettings>().Read(pguid, sessionSettings.PrinterVendorSource);
            }
            return null;
        }

        protected virtual PrinterSettings GetPrinterBySessionOrDefault(SessionSettings sessionSettings)
        {
            return GetPrinterBySession(sessionSettings) ?? GetComposerA4();
        }

        protected virtual PrinterSettings GetComposerA4()
        {
            // Gives null when the store has no such printer, so the fallback can also be null.
            return Factory().GetSettingStore<PrinterSettings>().Settings.FirstOrDefault(printer => printer.Id == PrinterService.ComposerA4PrinterGuid);
        }
    }
}
