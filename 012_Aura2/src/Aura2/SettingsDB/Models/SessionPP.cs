/*
 * Builds one session's material slots from a session model. Each non-null role material is
 * collected, and equal materials are merged by ISEMModel.Comparer. Each distinct material becomes
 * one plastic or composite slot object. Each role property then points at the slot that holds its
 * material, so roles that share a material also share one slot instance. The printer profile, the
 * edition and the optional slice mode are copied in by the constructor and are not set again
 * afterwards; only a subclass can replace the two lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Models.Enums;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura2.SettingsDB.Models
{
    public class SessionPP : ISessionPP
    {
        /// <summary>
        /// These composite and plastic slots hold one entry for each distinct non-null material of
        /// the session, and the role properties below reference entries of these lists.
        /// </summary>
        public virtual List<ISEMPPComposite> CurrentSessionCSEMs { get; protected set; }
        public virtual List<ISEMPPPlastic> CurrentSessionPSEMs { get; protected set; }

        /// <summary>
        /// Уровень доступного лицензией ПО
        /// </summary>
        public Edition Edition { get; private set; }

        /// <summary>
        /// Профиль принтера
        /// </summary>
        public PrinterSettings Printer { get; private set; }

        /// <summary>
        /// Тип слоя Inset0
        /// </summary>
        public ISEMPPPlastic Inset0Slot { get; private set; }
        /// <summary>
        /// A role slot is null when the session has no material for that role, and two roles with
        /// equal materials hold the same object.
        /// </summary>
        public ISEMPPPlastic InsetPlasticSlot { get; private set; }
        public ISEMPPPlastic InfillSolidSlot { get; private set; }
        public ISEMPPPlastic InfillPlasticCellularSlot { get; private set; }
        public ISEMPPPlastic SupportSlot { get; private set; }
        public ISEMPPPlastic InterfaceSupportSlot { get; private set; }
        public ISEMPPPlastic BrimSlot { get; private set; }
        public ISEMPPPlastic SkirtSlot { get; private set; }

        public ISEMPPComposite InsetFiberSlot { get; private set; }
        public ISEMPPComposite InfillFiberSlot { get; private set; }

        public PrintModes CurrentSliceType { get; private set; }

        #region constructor
        /// <summary>
        /// Новый режим (PP) MaterialSlots
        /// </summary>
        public SessionPP(ISessionModel session, Edition edition, PrintModes? currentSliceType = null)
        {
            Printer = session.Printer;
            Edition = edition;
            CurrentSessionCSEMs = new List<ISEMPPComposite>();
            CurrentSessionPSEMs = new List<ISEMPPPlastic>();
            // The order of this list sets the order in which slots are created, and so the index
            // each slot receives.
            var allEMs = new List<ISEMModel>()
            {
                session.PSEMInset0,
                session.PSEMInsetPlastic,
                session.PSEMInfillSolid,
                session.PSEMInfillPlasticCellular,
                session.PSEMSupport,
                session.PSEMInterfaceSupport,
                session.PSEMBrim,
                session.PSEMSkirt,
                session.CSEMInsetFiber,
                session.CSEMInfillFiber
            };
            // Null roles are dropped and equal materials collapse into one entry. For example,
            // Inset0 = A, Support = A and InfillFiber = C give [A, C].
            List<ISEMModel> allEMsDistinct = allEMs.Where(x => x != null).Distinct(ISEMModel.Comparer).ToList();

            // index numbers every slot across both kinds, while startI counts composite slots
            // only. With [A plastic, C composite], A gets index 0, and C gets index 1 with startI
            // 0.
            int index = 0;
            int startI = 0;
            foreach (var em in allEMsDistinct)
            {
                // A material that is neither plastic nor composite settings stops construction
                // with an exception, so a new material kind needs its own branch here.
                if (em.Material is PlasticSettings)
                    CurrentSessionPSEMs.Add((ISEMPPPlastic)SEM.CreateOneInstance(em, index++));
                else if (em.Material is CompositeSettings)
                    CurrentSessionCSEMs.Add((ISEMPPComposite)SEM.CreateOneInstance(em, index++, startI++));
                else
                    throw new Exception("!");
            }

            // Each role slot is looked up in the list built above. Single requires exactly one
            // entry whose EM equals the role material by ISEMModel.Comparer. A role that is unused keeps a null slot.
            if (session.PSEMSkirt != null)
                SkirtSlot = CurrentSessionPSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.PSEMSkirt));

            if (session.PSEMBrim != null)
                BrimSlot = CurrentSessionPSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.PSEMBrim));

            if (session.PSEMSupport != null)
                SupportSlot = CurrentSessionPSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.PSEMSupport));

            if (session.PSEMInterfaceSupport != null)
                InterfaceSupportSlot = CurrentSessionPSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.PSEMInterfaceSupport));

            if (session.PSEMInfillSolid != null)
                InfillSolidSlot = CurrentSessionPSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.PSEMInfillSolid));

            if (session.PSEMInfillPlasticCellular != null)
                InfillPlasticCellularSlot = CurrentSessionPSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.PSEMInfillPlasticCellular));

            if (session.PSEMInset0 != null)
                Inset0Slot = CurrentSessionPSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.PSEMInset0));

            if (session.PSEMInsetPlastic != null)
                InsetPlasticSlot = CurrentSessionPSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.PSEMInsetPlastic));


            // Fiber roles search only the composite list, so a fiber role whose material is
            // plastic settings ends in an exception from Single.
            if (session.CSEMInsetFiber != null)
                InsetFiberSlot = CurrentSessionCSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.CSEMInsetFiber));

            if (session.CSEMInfillFiber != null)
                InfillFiberSlot = CurrentSessionCSEMs.Single(x => ISEMModel.Comparer.Equals(x.EM, session.CSEMInfillFiber));

            // Without a value, CurrentSliceType keeps the default value of the PrintModes enum.
            if (currentSliceType != null)
                CurrentSliceType = currentSliceType.Value;
        }

        /// <summary>
        /// This constructor leaves every property null or default. Subclasses can assign only the
        /// two lists, because the other setters are private.
        /// </summary>
        protected SessionPP()
        {
        }
        #endregion
    }
}
