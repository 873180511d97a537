using System;
using System.Linq;
using Aura2.PostProcessors.Blocks;
using Aura2.Settings.Memento;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Stores;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Settings.Session
{
    public static class SessionHelper
    {
        /// <summary>
        /// Resolution order: exact template match, alternate-name match, validity check, then the
        /// newest default sharing the printer key. A session with no printer takes a preferred
        /// default, any default, any user printer, or a new user printer, in that order.
        /// </summary>
        public static void SynchronizePrinter(ISessionMemento session, ISettingsStore<IPrinterMemento> printerStore, ISettingsFactory factory)
        {
            IPrinterMemento defaultPrinter = null;

            if (session.DefaultPrinter != null)
            {
                // Get the exact match of the printer.
                var printer = printerStore.GetByTemplate(session.DefaultPrinter);
                if (printer != null)
                {
                    session.DefaultPrinter = printer;
                    return;
                }

                // Get the alternate match of the printer.
                var printeran = printerStore.GetByTemplateAnotherName(session.DefaultPrinter);
                if (printeran != null)
                {
                    session.DefaultPrinter = printeran;
                    return;
                }

                // Validate default name
                if (!SessionValidator.IsValid(session.DefaultPrinter))
                {
                    printerStore.AddUser(session.DefaultPrinter);
                    return;
                }

                // Get the default printer's key.
                var defaultPrinterKey = PrinterHelper.GetKeyString(session.DefaultPrinter);

                // Get the printer of same key.
                defaultPrinter = printerStore.Defaults.FirstOrDefault(a => PrinterHelper.GetKeyString(a) == defaultPrinterKey);

                // Keep it as a user one if there is no default of same key.
                if (defaultPrinter == null)
                {
                    printerStore.AddUser(session.DefaultPrinter);
                    return;
                }

                // Check and return the latest one.
                if (defaultPrinter.GetNameOnly() >= session.DefaultPrinter.GetNameOnly())
                {
                    session.DefaultPrinter = defaultPrinter;
                    return;
                }

                // Keep it as a user one.
                printerStore.AddUser(session.DefaultPrinter);
                return;
            }

            // Get the first printer. 
            var firstprinter = printerStore.Defaults.FirstOrDefault(a => a.EquipmentName != null && a.EquipmentName.Contains("EVMEVEL"));
            if (firstprinter != null)
            {
                session.DefaultPrinter = firstprinter;
                return;
            }

            // Get the first printer. 
            var printer1 = printerStore.Defaults.FirstOrDefault();
            if (printer1 != null)
            {
                session.DefaultPrinter = printer1;
                return;
            }

            // User printer is enough. Do not create a new.
            var userprinter = printerStore.Users.FirstOrDefault();
            if (userprinter != null)
            {
                session.DefaultPrinter = userprinter;
                return;
            }


            // Only reached when the store has no defaults and no users at all, so at most one
            // printer is created here per call.
            var p = factory.CreateItem<IPrinterMemento>();

            printerStore.AddUser(p);
            PrinterHelper.SetDescription(p);
            session.DefaultPrinter = p;
        }

        /// <summary>
        /// The first match in this order wins. Every step but the last returns an existing item, so
        /// a new user plastic is created only when both lists are empty.
        /// </summary>
        public static IMaterialPMemento GetDefaultPlastic(ISettingsStore<IMaterialPMemento> plasticStore, ISettingsFactory factory)
        {
            // Get the PL Dummy Plastic index.
            var dummydefault = plasticStore.Defaults.FirstOrDefault(a => a.MaterialName != null && a.MaterialName.Contains("PLDummyPrePP"));
            if (dummydefault != null) return dummydefault;

            // Get the PP Dummy Plastic index.
            var dummyuser = plasticStore.Users.FirstOrDefault(a => a.MaterialName != null && a.MaterialName.Contains("PLDummyPostPP"));
            if (dummyuser != null) return dummyuser;

            // User Plastic default to defaults.
            var userdefault = plasticStore.Users.FirstOrDefault(a => a.MaterialName != null && a.MaterialName.Contains("HDPEArmite GF60 Black BLACK"));
            if (userdefault != null) return userdefault;

            // User Plastic default to defaults.
            var default1 = plasticStore.Defaults.FirstOrDefault();
            if (default1 != null) return default1;

            // User Plastic default to defaults.
            var user1 = plasticStore.Users.FirstOrDefault();
            if (user1 != null) return user1;

            var p = factory.CreateItem<IMaterialPMemento>();

            // Make this user one.
            plasticStore.AddUser(p);

            // Describe it.
            MaterialPHelper.SetDescription(p);

            return p;
        }

        /// <summary>
        /// Same fallback chain as for plastic, ending in a new user fiber only when both lists are
        /// empty.
        /// </summary>
        public static IMaterialFMemento GetDefaultFiber(ISettingsStore<IMaterialFMemento> fiberStore, ISettingsFactory factory)
        {
            // Get the FL Dummy Fiber index.
            var dummydefault = fiberStore.Defaults.FirstOrDefault(a => a.MaterialName != null && a.MaterialName.Contains("FLDummyPrePP"));
            if (dummydefault != null) return dummydefault;

            // Get the FC Dummy Fiber index.
            var dummyuser = fiberStore.Users.FirstOrDefault(a => a.MaterialName != null && a.MaterialName.Contains("FLDummyPostPP"));
            if (dummyuser != null) return dummyuser;

            // User Fiber default to defaults.
            var defaultdefault = fiberStore.Defaults.FirstOrDefault();
            if (defaultdefault != null) return defaultdefault;

            // User Fiber default to defaults.
            var useruser = fiberStore.Users.FirstOrDefault();
            if (useruser != null) return useruser;

            var p = factory.CreateItem<IMaterialFMemento>();

            // Make this user one.
            fiberStore.AddUser(p);
            // Describe it.
            MaterialFHelper.SetDescription(p);

            return p;
        }

        [ExcludeFromCodeCoverage]
        public static void SynchronizePlasticExtruders(ISessionMemento session, IMaterialPMemento defaultPlastic, ISettingsStore<IMaterialPMemento> plasticStore)
        {

            foreach (var e in session.Extruders)
            {

                IMaterialPMemento plastic = e.GetPlastic();
                SynchronizePlastic(ref plastic, defaultPlastic, plasticStore);
                // SetPlastic receives the concrete MaterialPMemento type. The cast gives null when
                // the resolved item is another implementation.
                e.SetPlastic(plastic as MaterialPMemento);
            }
        }

        /// <summary>
        /// The result goes back through the ref parameter, so the caller sees any replacement. A
        /// null input takes the given default and touches no store.
        /// </summary>
        public static void SynchronizePlastic(ref IMaterialPMemento plastic, IMaterialPMemento defaultPlastic, ISettingsStore<IMaterialPMemento> plasticStore)
        {

            // Fall back to the default.
            if (plastic == null)
            {
                // The as cast gives null for any other IMaterialPMemento implementation, and that
                // null is what the caller receives.
                plastic = defaultPlastic as MaterialPMemento;
                return;
            }

            // Get the exact match of the plastic.
            var newplastic = plasticStore.GetByTemplate(plastic);
            if (newplastic != null)
            {
                plastic = newplastic as MaterialPMemento;
                return;
            }

            // Get the alternate match of the plastic.
            var newplastican = plasticStore.GetByTemplateAnotherName(plastic);
            if (newplastican != null)
            {
                plastic = newplastican as MaterialPMemento;
                return;
            }

            // Validate default name
            if (!SessionValidator.IsValid(plastic))
            {
                plasticStore.AddUser(plastic);
                return;
            }

            // Get the default's key
            var defaultPlasticKey = MaterialPHelper.GetKeyString(plastic);

            // Get the material of same key.
            var defaultPlastic1 = plasticStore.Defaults.FirstOrDefault(a => MaterialPHelper.GetKeyString(a) == defaultPlasticKey);

            // Keep it as a user one if there is no default of same key.
            if (defaultPlastic1 == null)
            {
                plasticStore.AddUser(plastic);
                return;
            }

            // Check and return the latest one.
            if (defaultPlastic1.GetNameOnly() >= plastic.GetNameOnly())
            {
                plastic = defaultPlastic1 as MaterialPMemento;
                return;
            }

            // Keep it as a user one.
            plasticStore.AddUser(plastic);
        }

        public static void SynchronizeFiber(ref IMaterialFMemento fiber, IMaterialFMemento defaultFiber, ISettingsStore<IMaterialFMemento> fiberStore)
        {

            // Fall back to the default.
            if (fiber == null)
            {
                fiber = defaultFiber as MaterialFMemento;
                return;
            }

            // Get the exact match of the Fiber.
            var newfiber = fiberStore.GetByTemplate(fiber);
            if (newfiber != null)
            {
                fiber = newfiber as MaterialFMemento;
                return;
            }

            // Get the alternate match of the Fiber.
            var newfiberan = fiberStore.GetByTemplateAnotherName(fiber);
            if (newfiberan != null)
            {
                fiber = newfiberan as MaterialFMemento;
                return;
            }

            // Validate default name
            if (!SessionValidator.IsValid(fiber))
            {
                fiberStore.AddUser(fiber);
                return;
            }

            // Get the default's key
            var defaultFiberKey = MaterialFHelper.GetKeyString(fiber);

            // Get the material of same key.
            var defaultFiber1 = fiberStore.Defaults.FirstOrDefault(a => MaterialFHelper.GetKeyString(a) == defaultFiberKey);

            // Keep it as a user one if there is no default of same key.
            if (defaultFiber1 == null)
            {
                fiberStore.AddUser(fiber);
                return;
            }

            // Check and return the latest one.
            if (defaultFiber1.GetNameOnly() >= fiber.GetNameOnly())
            {
                fiber = defaultFiber1 as MaterialFMemento;
                return;
            }

            // Keep it as a user one.
            fiberStore.AddUser(fiber);
        }

        [ExcludeFromCodeCoverage]
        public static void SynchronizeFiberExtruders(ISessionMemento session, ISettingsStore<IMaterialPMemento> plasticStore, ISettingsStore<IMaterialFMemento> fiberStore, IMaterialPMemento defaultPlastic, IMaterialFMemento defaultFiber)
        {
            foreach (var e in session.FiberExtruders)
            {
                IMaterialPMemento plastic = e.GetPlastic();
                SynchronizePlastic(ref plastic, defaultPlastic, plasticStore);
                e.SetPlastic(plastic as MaterialPMemento);

                IMaterialFMemento fiber = e.GetFiber();
                SynchronizeFiber(ref fiber, defaultFiber, fiberStore);
                e.SetFiber(fiber as MaterialFMemento);
            }
        }

        /// <summary>
        /// The defaults are resolved once and shared by all extruders. Resolving them can itself
        /// add a new user item to a store.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static void SynchronizeMaterials(ISessionMemento session, ISettingsStore<IMaterialPMemento> plasticStore, ISettingsStore<IMaterialFMemento> fiberStore, ISettingsFactory factory)
        {
            var defaultPlastic = GetDefaultPlastic(plasticStore, factory);
            var defaultFiber = GetDefaultFiber(fiberStore, factory);

            // Plain extruders are synchronized before fiber extruders. Items added as user items
            // during the first pass are in the store when the second pass searches it.
            SynchronizePlasticExtruders(session, defaultPlastic, plasticStore);
            SynchronizeFiberExtruders(session, plasticStore, fiberStore, defaultPlastic, defaultFiber);
        }

        /// <summary>
        /// With a profile in the session, it ends as an exact match, an alternate-name match, a
        /// newer or equal default of the same key, or itself kept as a user item. Without one, the
        /// session takes a preferred default, any default, any user item, or a new user item, in
        /// that order.
        /// </summary>
        public static void SynchronizeProfile(ISessionMemento session, ISettingsStore<IProfileMemento> profileStore, ISettingsFactory factory)
        {
            if (session.ExportProfile != null)
            {
                // Get the layuprule first
                var layupRule = SettingValuesFactory.CreateLayupRule(factory, MaskRuleFactory.GetMaskDefault(session.ExportProfile));

                // Both values are built from the session's own profile before the store lookups
                // can replace it, so they follow the incoming mask and not that of the matched
                // stored profile.
                IGlobalVariableSettingsMemento globalConstraints = SettingValuesFactory.CreateGlobalVariableSettings(factory, MaskRuleFactory.GetMaskDefault(session.ExportProfile));

                // Get the exact match of the profile.
                var profile = profileStore.GetByTemplate(session.ExportProfile);
                if (profile != null)
                {
                    session.ExportProfile = profile;
                }
                else
                {
                    // Get the alternate match of the profile.
                    var profilean = profileStore.GetByTemplateAnotherName(session.ExportProfile);
                    if (profilean != null)
                    {
                        session.ExportProfile = profilean;
                    }
                    else
                    {
                        // Get the default's key
                        var defaultprofileKey = ProfileHelper.GetKeyString(session.ExportProfile);

                        // Get the profile of same key.
                        var defaultprofile = profileStore.Defaults.FirstOrDefault(a => ProfileHelper.GetKeyString(a) == defaultprofileKey);

                        // Keep it as a user one if there is no default of same key.
                        if (defaultprofile == null)
                        {
                            profileStore.AddUser(session.ExportProfile);
                        }
                        else
                        {
                            // Render the latest one to session.
                            if (defaultprofile.GetNameOnly() >= session.ExportProfile.GetNameOnly())
                            {
                                session.ExportProfile = defaultprofile;
                            }
                            else
                            {
                                // Keep it as a user one.
                                profileStore.AddUser(session.ExportProfile);
                            }
                        }
                    }
                }

                // These assignments run on every path that reaches here, so they overwrite the
                // layup rule and global settings of whichever profile now sits in the session,
                // including a stored default or user item.
                session.ExportProfile.LayupRule = layupRule;
                session.ExportProfile.GlobalVariableSettings = globalConstraints;

                return;
            }

            // Get the first profile. 
            var firstProfile = profileStore.Defaults.FirstOrDefault(a => a.ProfileName != null && a.ProfileName.Contains("[3.5mmPost]"));
            if (firstProfile != null)
            {
                session.ExportProfile = firstProfile;
                return;
            }

            // Get the first profile. 
            var profile1 = profileStore.Defaults.FirstOrDefault();
            if (profile1 != null)
            {
                session.ExportProfile = profile1;
                return;
            }

            // User profile is enough. Do not create a new.
            var userprofile = profileStore.Users.FirstOrDefault();
            if (userprofile != null)
            {
                session.ExportProfile = userprofile;
                return;
            }

            // Reached only when the store holds no profiles. The session takes the new profile
            // before it is added and described.
            var p = factory.CreateItem<IProfileMemento>();

            session.ExportProfile = p;
            profileStore.AddUser(p);
            ProfileHelper.SetDescription(p);
        }
    }
}
