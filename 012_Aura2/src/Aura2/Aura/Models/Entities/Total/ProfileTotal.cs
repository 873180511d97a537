using System;
using System.Linq;

using Aura2.Aura.Models.Entities.Project;

namespace Aura2.Aura.Models.Entities.Total {
	/// <summary>
	/// Per-profile derived line widths and filament and fiber amounts per millimetre. All values
	/// are computed once, during construction.
	/// </summary>
	public class ProfileTotal : ProfileTotalBase {
		#region ============= ШАБЛОНЫ КОНСТРУКТОРОВ =============

		/// <summary>
		/// Skips Calculate, so every derived value stays at its default until set.
		/// </summary>
		protected ProfileTotal() {}

		public ProfileTotal(Profile profile,
			SEMPlasticTotal inset0SEM, SEMPlasticTotal insetXPSEM,
			SEMPlasticTotal infillPSEM, SEMPlasticTotal infillPCellularSEM,
			SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM,
			SEMPlasticTotal brimSEM, SEMPlasticTotal skirtSEM,
			SEMCompositeTotal insetXFSEM, SEMCompositeTotal infillFSEM)
			: base(profile)
		{

			// Every public constructor computes all values immediately from the given extrusion
			// sets.
			Calculate(inset0SEM, insetXPSEM, infillPSEM, infillPCellularSEM, supportSEM, supportInterfaceSEM, brimSEM,
				skirtSEM, insetXFSEM, infillFSEM);
		}

		public ProfileTotal(SettingsSetTotal settingsSet, Profile profile)
			: base(profile)
		{
			Calculate(settingsSet.Extrusions.Inset0SEM, settingsSet.Extrusions.InsetXPSEM, settingsSet.Extrusions.InfillPSEM,
				settingsSet.Extrusions.InfillPCellularSEM, settingsSet.Extrusions.SupportSEM,
				settingsSet.Extrusions.SupportInterfaceSEM, settingsSet.Extrusions.BrimSEM, settingsSet.Extrusions.SkirtSEM,
				settingsSet.Extrusions.InsetXFSEM, settingsSet.Extrusions.InfillFSEM);
		}

		/// <summary>
		/// The profile comes from the settings set, while the mask goes to the base class.
		/// </summary>
		public ProfileTotal(SettingsSetTotal settingsSet, MaskPart mask)
			: base(SettingsSetTotal.GetProfileAll(settingsSet), mask)
		{
			Calculate(settingsSet.Extrusions.Inset0SEM, settingsSet.Extrusions.InsetXPSEM, settingsSet.Extrusions.InfillPSEM,
				settingsSet.Extrusions.InfillPCellularSEM, settingsSet.Extrusions.SupportSEM,
				settingsSet.Extrusions.SupportInterfaceSEM, settingsSet.Extrusions.BrimSEM, settingsSet.Extrusions.SkirtSEM,
				settingsSet.Extrusions.InsetXFSEM, settingsSet.Extrusions.InfillFSEM);
		}

		/// <summary>
		/// The layup rule goes to the base class, whose current entry is later read by the
		/// first-layer width getters.
		/// </summary>
		public ProfileTotal(SettingsSetTotal settingsSet, LayupRule layupRule)
			: base(SettingsSetTotal.GetProfileAll(settingsSet), layupRule)
		{
			Calculate(settingsSet.Extrusions.Inset0SEM, settingsSet.Extrusions.InsetXPSEM, settingsSet.Extrusions.InfillPSEM,
				settingsSet.Extrusions.InfillPCellularSEM, settingsSet.Extrusions.SupportSEM,
				settingsSet.Extrusions.SupportInterfaceSEM, settingsSet.Extrusions.BrimSEM, settingsSet.Extrusions.SkirtSEM,
				settingsSet.Extrusions.InsetXFSEM, settingsSet.Extrusions.InfillFSEM);
		}

		#endregion

		/// <summary>
		/// Called from base-class constructors, so an override runs before any derived constructor
		/// body and must not rely on derived fields set there.
		/// </summary>
		protected virtual void Calculate(SEMPlasticTotal inset0SEM, SEMPlasticTotal insetXPSEM, SEMPlasticTotal infillPSEM,
			SEMPlasticTotal infillPCellularSEM,
			SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM,
			SEMPlasticTotal brimSEM, SEMPlasticTotal skirtSEM,
			SEMCompositeTotal insetXFSEM, SEMCompositeTotal infillFSEM)
		{
			// Must stay ahead of SupportCalculate, because SelfSupportDistanceUM is derived from
			// Inset0EWUM; reordering would scale a width that is still 0.
			Inset0PlasticCalculate(inset0SEM);
			InsetXPlasticCalculate(insetXPSEM);
			InfillPlasticSolidCalculate(infillPSEM);
			InfillPlasticCellularCalculate(infillPCellularSEM);
			SupportCalculate(supportSEM, supportInterfaceSEM);
			BrimCalculate(brimSEM);
			SkirtCalculate(skirtSEM);

			// The three fiber steps run only when fiber can be used. Otherwise every composite
			// width and per-millimetre property keeps its default of 0, so callers must check the
			// same condition before using them.
			if (SupportUseMaterial || UseFermatInsets)
			{
				InsetFiberCalculate(insetXFSEM);
				InfillFiberSolidCalculate(infillFSEM);
				InfillFiberCellularCalculate(infillFSEM);
			}

			// Runs last so it sees the finished widths. The support-material variant is chosen
			// whenever SupportUseMaterial is set, even if Fermat insets are also enabled.
			SetEWUMInset0Get(SupportUseMaterial ? SupportEWUMInset0 : ModelEWUMInset0);
		}

		/// <summary>Количество Пластиковых Периметров Ферма по сути.</summary>
		public int LoopsCountForInsetXP { get; private set; }

		#region Brim
		/// <summary>ЭРШ, UM, Параметр отвечает за ширину линии у брима. Используйте его при генерации G-кода у брима.
		/// Если 0, то значит у брима принтер использует нормальный ЭРШ.
		/// </summary>
		public virtual int BrimEWUM { get; protected set; }

		/// <summary>МПФетра, Параметр отвечает за количество филамента на единицу длины у брима. Используйте его при генерации G-кода у брима.</summary>
		public virtual double BrimExtrusionFilamentPerMM { get; protected set; }

		protected virtual void BrimCalculate(SEMPlasticTotal brimSEM)
		{
			// With brim off, BrimEWUM stays 0, which per its contract means the printer's normal
			// width is used.
			if (!BrimUsed) return;

			// Width comes from the first non-null extruder entry and material data from the first
			// plastic entry; the two may be different entries of the set.
			var extruderPTotal = Coalesce.FirstNotNull(brimSEM);

			PlasticTotal oneBrimPlasticTotal;

			oneBrimPlasticTotal = Coalesce.FirstPlastic(brimSEM);
			// The brim width is the extruder width scaled by BrimEWRatio. The amount below uses
			// that width together with BrimExtrusionMultiplier.
			BrimEWUM = Converter.ToEWUM(BrimEWRatio, Convert.ToDouble(extruderPTotal.EWUM));
			BrimExtrusionFilamentPerMM = Converter.FilamentPerMM(LayerHeightMM, Convert.ToDouble(oneBrimPlasticTotal.Weight),
				oneBrimPlasticTotal.DForFilamentLength * BrimExtrusionMultiplier, BrimEWUM);
		}

		#endregion
		#region InfillPCellular
		/// <summary>ЭРШ, UM, Параметр отвечает за ширину линии печати Ячеистого Инфилла Пластика.</summary>
		public virtual int InfillPCellularEWUM { get; protected set; }

		/// <summary>МПФетра, Параметр отвечает за количество филамента на единицу длины Ячеистого Инфилла.
		/// Необходимо использовать этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.</summary>
		public virtual double InfillPCellularExtrusionFilamentPerMM { get; protected set; }

		/// <summary>МПФетра, Параметр отвечает за количество филамента на единицу длины Ячеистого Инфилла на первом слое.
		/// Необходимо использовать этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.</summary>
		public virtual double InfillPCellularExtrusionFilamentPerMMFL { get; protected set; }

		protected virtual void InfillPlasticCellularCalculate(SEMPlasticTotal infillPCellularSEM)
		{
			var extruderPTotal = Coalesce.FirstNotNull(infillPCellularSEM);

			PlasticTotal oneInfillPlasticTotal;

			oneInfillPlasticTotal = Coalesce.FirstPlastic(infillPCellularSEM);
			InfillPCellularEWUM = Converter.ToEWUM(InfillPCellularEWRatio, Convert.ToDouble(extruderPTotal.EWUM));
			InfillPCellularExtrusionFilamentPerMM = Converter.FilamentPerMM(LayerHeightMM, Convert.ToDouble(oneInfillPlasticTotal.Weight),
				oneInfillPlasticTotal.DForFilamentLength * ExtrusionMultiplier, InfillPCellularEWUM);
			// The first-layer amount uses the first-layer height divided by a cellular-specific
			// divisor and its own multiplier. The line width stays the regular one, since cellular
			// infill has no first-layer width.
			InfillPCellularExtrusionFilamentPerMMFL = Converter.FilamentPerMM(LayerHeightFirstMM / InfillPCellularFirstLayerDivisor,
				Convert.ToDouble(oneInfillPlasticTotal.Weight),
				oneInfillPlasticTotal.DForFilamentLength * InfillPCellularExtrusionMultiplierFL, InfillPCellularEWUM);
		}
		#endregion
		#region InfillPSolid
		/// <summary>ЭРШ, UM. Параметр отвечает за ширину линии печати Сплошного Инфилла Пластика.</summary>
		public virtual int InfillPSolidEWUM { get; protected set; }

		/// <summary>ЭРШ, UM. Параметр отвечает за ширину линии печати ПЛОЩАДИ ГДЕ ДОЛЖЕН ПЕЧАТАТЬСЯ Сплошной Инфилла Пластика на первом слое.</summary>
		public virtual int InfillPSolidEWUMFL { get; protected set; }

		/// <summary>МПФетра, Параметр отвечает за количество филамента на единицу длины Пластикового Сплошного Инфилла.
		/// Необходимо использовать этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.</summary>
		public virtual double InfillPSolidExtrusionFilamentPerMM { get; protected set; }

		/// <summary>МПФетра, Параметр отвечает за количество филамента на единицу длины Пластикового Сплошного Инфилла на первом слое.
		/// Используйте этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.</summary>
		public virtual double InfillPSolidExtrusionFilamentPerMMFL { get; protected set; }

		protected virtual void InfillPlasticSolidCalculate(SEMPlasticTotal infillPSEM)
		{
			var extruderPTotal = Coalesce.FirstNotNull(infillPSEM);

			PlasticTotal oneInfillPlasticTotal;

			oneInfillPlasticTotal = Coalesce.FirstPlastic(infillPSEM);
			InfillPSolidEWUM = Converter.ToEWUM(InfillPSolidEWRatio, Convert.ToDouble(extruderPTotal.EWUM));
			// The first-layer width is derived from InfillPSolidEWUM, so that value must be
			// assigned first.
			InfillPSolidEWUMFL = Converter.FirstLayerEWUM(FirstLayerMultiply, InfillPSolidEWUM);
			// The regular amount uses LayerThickness and the solid-infill multiplier. The
			// first-layer amount below uses LayerHeightMM, the general multiplier and the widened
			// width.
			InfillPSolidExtrusionFilamentPerMM = Converter.FilamentPerMM(Convert.ToDouble(LayerThickness), Convert.ToDouble(oneInfillPlasticTotal.Weight),
				oneInfillPlasticTotal.DForFilamentLength * InfillPSolidExtrusionMultiplier, InfillPSolidEWUM);
			InfillPSolidExtrusionFilamentPerMMFL = Converter.FilamentPerMM(LayerHeightMM, Convert.ToDouble(oneInfillPlasticTotal.Weight),
				oneInfillPlasticTotal.DForFilamentLength * ExtrusionMultiplier, InfillPSolidEWUMFL);
		}
		#endregion
		#region InfillFCellular
		/// <summary>ЭРШ, UM, Параметр отвечает за ширину линии печати Ячеистого Инфилла Композита</summary>
		public virtual int InfillFCellularEWUM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Композитного Ячеистого Инфилла.
		/// Необходимо использовать этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InfillFCellularExtrusionFilamentPerMM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Композитного Ячеистого Инфилла на первом слое.
		/// Необходимо использовать этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InfillFCellularExtrusionFilamentPerMMFL { get; protected set; }

		/// <summary>
		/// ЭФ/MM, Параметр отвечает за количество волокна на единицу длины Композитного Ячеистого Инфилла.
		/// Используйте этот параметр для расчета количества волокна на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InfillFCellularExtrusionFiberPerMM { get; protected set; }

		protected virtual void InfillFiberCellularCalculate(SEMCompositeTotal infillFSEM)
		{
			// A null set leaves every cellular composite value unchanged. The width used below is
			// never assigned in this method, so it must already be set when this runs.
			CompositeTotal compositeTotal = infillFSEM?.First();
			ExtruderCTotal extruderCTotal = infillFSEM != null ? Coalesce.FirstNotNull(infillFSEM) : null;

			if (compositeTotal == null || extruderCTotal == null)
				return;

			// The cast truncates toward zero, so a fractional product drops its remainder rather
			// than rounding.
			InfillPerimeterLoopsCountForFiber = (int) (InfillPerimeterLoopsCount * ConstantProvider.NumericConstants(9));

			// The regular-layer amount gets an extra constant factor that the first-layer amount
			// on the next lines does not.
			InfillFCellularExtrusionFilamentPerMM = Converter.CompositeFilamentPerMM(LayerHeightMM, Convert.ToDouble(compositeTotal.Weight),
				Convert.ToDouble(compositeTotal.FiberWeight), compositeTotal.DForFilamentLength, InfillFCellularEWUM) * ConstantProvider.NumericConstants(187);
			// Fiber per millimetre comes only from the fill setting divided by a constant. It does
			// not depend on the material or the layer height.
			InfillFCellularExtrusionFiberPerMM = InfillFCellularFiberFill / ConstantProvider.NumericConstants(27);
			InfillFCellularExtrusionFilamentPerMMFL = Converter.CompositeFilamentPerMM(LayerHeightFirstMM, Convert.ToDouble(compositeTotal.Weight),
				Convert.ToDouble(compositeTotal.FiberWeight), compositeTotal.DForFilamentLength, InfillFCellularEWUM);
		}
		#endregion
		#region InfillFCSolid
		/// <summary>ЭРШ, UM, Параметр отвечает за ширину линии печати Сплошного Инфилла Композита</summary>
		public virtual int InfillFSolidEWUM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Композитного Сплошного Инфилла.
		/// Необходимо использовать этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InfillFSolidExtrusionFilamentPerMM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Композитного Сплошного Инфилла на первом слое.
		/// Используйте этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InfillFSolidExtrusionFilamentPerMMFL { get; protected set; }

		/// <summary>
		/// ЭФ/MM, Параметр отвечает за количество волокна на единицу длины Композитного Сплошного Инфилла.
		/// Используйте этот параметр для расчета количества волокна на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InfillFSolidExtrusionFiberPerMM { get; protected set; }

		protected virtual void InfillFiberSolidCalculate(SEMCompositeTotal infillFSEM)
		{
			CompositeTotal compositeTotal = infillFSEM?.First();
			ExtruderCTotal extruderCTotal = infillFSEM != null ? Coalesce.FirstNotNull(infillFSEM) : null;

			if (compositeTotal == null || extruderCTotal == null)
				return;

			// The same truncating cast is used as for the cellular loop count.
			SolidInfillPerimeterLoopsCountForFiber = (int)(SolidInfillPerimeterLoopsCount * ConstantProvider.NumericConstants(9));

			InfillFSolidExtrusionFilamentPerMMFL = Converter.CompositeFilamentPerMM(LayerHeightFirstMM, Convert.ToDouble(compositeTotal.Weight),
				Convert.ToDouble(compositeTotal.FiberWeight), compositeTotal.DForFilamentLength, InfillFSolidEWUM);
			InfillFSolidExtrusionFiberPerMM = InfillFSolidFiberFill / ConstantProvider.NumericConstants(27);
			// As with cellular infill, only the regular-layer amount carries the extra constant
			// factor.
			InfillFSolidExtrusionFilamentPerMM = Converter.CompositeFilamentPerMM(LayerHeightMM, Convert.ToDouble(compositeTotal.Weight),
				Convert.ToDouble(compositeTotal.FiberWeight), compositeTotal.DForFilamentLength, InfillFSolidEWUM) * ConstantProvider.NumericConstants(187);
		}
		#endregion
		#region Inset0
		/// <summary>ЭРШ, UM. Параметр отвечает за ширину линии печати Пластикового Периметра.</summary>
		public virtual int Inset0EWUM { get; protected set; }

		/// <summary>ЭРШ, UM. Параметр отвечает за ширину линии печати ПЛОЩАДИ ГДЕ ДОЛЖЕН ПЕЧАТАТЬСЯ Пластикового Периметра на первом слое.</summary>
		public virtual int Inset0EWUMFL { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Пластикового Периметра.
		/// Необходимо использовать этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double Inset0ExtrusionFilamentPerMM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Пластикового Периметра на первом слое,
		/// Толщина которого LayerHeightFirst задаётся отдельно.
		/// Используйте этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double Inset0ExtrusionFilamentNoSolidPerMMFL { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Пластикового Периметра на первом слое,
		/// Толщина которого равна только ПЕРВЫЙ РАЗ РАСКЛАДКИ.
		/// Используйте этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double Inset0ExtrusionFilamentPerMMFL { get; protected set; }

		protected virtual void Inset0PlasticCalculate(SEMPlasticTotal inset0SEM)
		{
			var extruderPTotal = Coalesce.FirstNotNull(inset0SEM);

			PlasticTotal oneInset0PlasticTotal;

			oneInset0PlasticTotal = Coalesce.FirstPlastic(inset0SEM);
			Inset0EWUM = Converter.ToEWUM(Inset0EWRatio, Convert.ToDouble(extruderPTotal.EWUM));
			// The first-layer width is derived from Inset0EWUM, so the order of these two lines
			// matters.
			Inset0EWUMFL = Converter.FirstLayerEWUM(FirstLayerMultiply, Inset0EWUM);
			Inset0ExtrusionFilamentPerMM = Converter.FilamentPerMM(LayerHeightMM, Convert.ToDouble(oneInset0PlasticTotal.Weight),
				oneInset0PlasticTotal.DForFilamentLength * ExtrusionMultiplier, Inset0EWUM);
			// This variant keeps the regular width but divides LayerThickness by FirstLayerDivisor
			// and uses the first-layer multiplier.
			Inset0ExtrusionFilamentNoSolidPerMMFL = Converter.FilamentPerMM(Convert.ToDouble(LayerThickness) / FirstLayerDivisor,
				Convert.ToDouble(oneInset0PlasticTotal.Weight),
				oneInset0PlasticTotal.DForFilamentLength * Inset0ExtrusionMultiplierFL, Inset0EWUM);
			// Same height and multiplier as the regular amount; only the widened first-layer width
			// differs.
			Inset0ExtrusionFilamentPerMMFL = Converter.FilamentPerMM(LayerHeightMM, Convert.ToDouble(oneInset0PlasticTotal.Weight),
				oneInset0PlasticTotal.DForFilamentLength * ExtrusionMultiplier, Inset0EWUMFL);
		}
		#endregion
		#region InsetXF
		/// <summary>ЭРШ, UM, Параметр отвечает за ширину линии печати периметра Ферма.</summary>
		public virtual int InsetXFEWUM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Композитного Периметра.
		/// Необходимо использовать этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InsetXFExtrusionFilamentPerMM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Композитного Периметра на первом слое,
		/// Толщина которого LayerHeightFirst задаётся отдельно.
		/// Используйте этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InsetXFExtrusionFilamentPerMMFL { get; protected set; }

		/// <summary>
		/// ЭФ/MM, Параметр отвечает за количество волокна на единицу длины Композитного Периметра.
		/// Используйте этот параметр для расчета количества волокна на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InsetXFExtrusionFiberPerMM { get; protected set; }

		protected virtual void InsetFiberCalculate(SEMCompositeTotal insetXFSEM)
		{
			CompositeTotal compositeTotal = insetXFSEM?.First();
			ExtruderCTotal extruderCTotal = insetXFSEM != null ? Coalesce.FirstNotNull(insetXFSEM) : null;

			if (compositeTotal == null || extruderCTotal == null)
				return;

			// The loop count comes from FermatPerimeterCount, and the cast truncates toward zero.
			InsetXPerimeterLoopsCount = (int) (FermatPerimeterCount * ConstantProvider.NumericConstants(9));

			InsetXFExtrusionFilamentPerMMFL = Converter.CompositeFilamentPerMM(LayerHeightFirstMM, Convert.ToDouble(compositeTotal.Weight),
				Convert.ToDouble(compositeTotal.FiberWeight), compositeTotal.DForFilamentLength, InsetXFEWUM);
			InsetXFExtrusionFiberPerMM = FermatFibersFill / ConstantProvider.NumericConstants(27);
			// Only this composite amount is rounded, to a configured number of digits. Code that
			// compares it with the unrounded infill values may see small differences.
			InsetXFExtrusionFilamentPerMM = Math.Round(Converter.CompositeFilamentPerMM(LayerHeightMM, Convert.ToDouble(compositeTotal.Weight),
				Convert.ToDouble(compositeTotal.FiberWeight), compositeTotal.DForFilamentLength, InsetXFEWUM) * ConstantProvider.NumericConstants(187),
				ConstantProvider.GetConstant(8));
		}
		#endregion
		#region InsetXP
		/// <summary>ЭРШ, UM. Параметр отвечает за ширину линии печати Пластикового Периметра Ферма.</summary>
		public virtual int InsetXPEWUM { get; protected set; }

		/// <summary>ЭРШ, UM. Параметр отвечает за ширину линии печати ПЛОЩАДИ ГДЕ ДОЛЖЕН ПЕЧАТАТЬСЯ Пластикового Периметра Ферма на первом слое.</summary>
		public virtual int InsetXPEWUMFL { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Пластикового Периметра Ферма.
		/// Необходимо использовать этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InsetXPExtrusionFilamentPerMM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Пластикового Периметра Ферма на первом слое,
		/// Толщина которого LayerHeightFirst задаётся отдельно.
		/// Используйте этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InsetXPExtrusionFilamentPerMMFL { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Пластикового Периметра Ферма на первом слое,
		/// Толщина которого равна только ПЕРВЫЙ РАЗ РАСКЛАДКИ.
		/// Используйте этот параметр для расчета количества филамента на единицу длины при генерации G-Кода.
		/// </summary>
		public virtual double InsetXPExtrusionFilamentNoSolidPerMMFL { get; protected set; }

		protected virtual void InsetXPlasticCalculate(SEMPlasticTotal insetXPSEM)
		{
			var extruderPTotal = Coalesce.FirstNotNull(insetXPSEM);

			PlasticTotal oneInsetXPlasticTotal;

			oneInsetXPlasticTotal = Coalesce.FirstPlastic(insetXPSEM);
			InsetXPEWUM = Converter.ToEWUM(InsetXPEWRatio, Convert.ToDouble(extruderPTotal.EWUM));
			// The first-layer width is derived from InsetXPEWUM, so that value must be set first.
			InsetXPEWUMFL = Converter.FirstLayerEWUM(FirstLayerMultiply, InsetXPEWUM);
			InsetXPExtrusionFilamentPerMM = Converter.FilamentPerMM(LayerHeightMM, Convert.ToDouble(oneInsetXPlasticTotal.Weight),
				oneInsetXPlasticTotal.DForFilamentLength * InsetXPExtrusionMultiplier, InsetXPEWUM);
			// Unlike Inset0, every Fermat plastic variant uses the same
			// InsetXPExtrusionMultiplier. Only the height divisor and the width change.
			InsetXPExtrusionFilamentNoSolidPerMMFL = Converter.FilamentPerMM(Convert.ToDouble(LayerThickness) / InsetXPFirstLayerDivisor,
				Convert.ToDouble(oneInsetXPlasticTotal.Weight),
				oneInsetXPlasticTotal.DForFilamentLength * InsetXPExtrusionMultiplier, InsetXPEWUM);
			InsetXPExtrusionFilamentPerMMFL = Converter.FilamentPerMM(LayerHeightMM, Convert.ToDouble(oneInsetXPlasticTotal.Weight),
				oneInsetXPlasticTotal.DForFilamentLength * InsetXPExtrusionMultiplier, InsetXPEWUMFL);
		}
		#endregion
		#region Skirt
		/// <summary>
		/// ЭРШ, UM, Параметр отвечает за ширину линии у ЮБКА.
		/// Если 0, то значит у Юбки принтер использует нормальный ЭРШ.
		/// </summary>
		public virtual int SkirtEWUM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины у ЮБКА.
		/// Используйте его при генерации G-кода у ЮБКА.
		/// </summary>
		public virtual double SkirtExtrusionFilamentPerMM { get; protected set; }

		protected virtual void SkirtCalculate(SEMPlasticTotal skirtSEM)
		{
			// With skirt off, SkirtEWUM stays 0, meaning the normal width.
			if (!SkirtUsed)
				return;

			var extruderPTotal = Coalesce.FirstNotNull(skirtSEM);

			PlasticTotal oneSkirtPlasticTotal;

			oneSkirtPlasticTotal = Coalesce.FirstPlastic(skirtSEM);
			// The skirt width ratio is a fixed constant rather than a profile setting.
			SkirtEWUM = Converter.ToEWUM(ConstantProvider.NumericConstants(187), Convert.ToDouble(extruderPTotal.EWUM));
			SkirtExtrusionFilamentPerMM = Converter.FilamentPerMM(LayerHeightMM, Convert.ToDouble(oneSkirtPlasticTotal.Weight),
				oneSkirtPlasticTotal.DForFilamentLength * SkirtExtrusionMultiplier, SkirtEWUM);
		}
		#endregion
		#region Support
		/// <summary>Показывает ширину бейзика в ЭР.</summary>
		public virtual int SelfSupportDistanceUM { get; protected set; }

		/// <summary>Особый ЭР для самой низкой и довольно толстой линии поддержки.</summary>
		public virtual int SupportEWUMRegular { get; protected set; }

		/// <summary>Особый ЭР для самой верхней и довольно тонкой линии поддержки.</summary>
		public virtual int SupportEWUMInterface { get; protected set; }

		/// <summary>Показывает ширину бейзика в ЭР на первом слое.</summary>
		public virtual int SupportEWUMFL { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Линий Поддержки самых низких и толстых.
		/// Вам следует использовать этот параметр для расчета количества филамента во время генерации G-Кода.
		/// </summary>
		public virtual double SupportExtrusionFilamentThinPerMM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Линий Поддержки самых верхних и коротких.
		/// Вам следует использовать этот параметр для расчета количества филамента во время генерации G-Кода.
		/// </summary>
		public virtual double SupportExtrusionFilamentThickPerMM { get; protected set; }

		/// <summary>
		/// МПФетра, Параметр отвечает за количество филамента на единицу длины Линий Поддержки самых верхних и тонких.
		/// Вам следует использовать этот параметр для расчета количества филамента во время генерации G-Кода.
		/// </summary>
		public virtual double SupportExtrusionFilamentInterfacePerMM { get; protected set; }

		/// <summary>Параметр отвечает за количество филамента на единицу длины бейзика на первом слое.</summary>
		public virtual double SupportExtrusionFilamentPerMMFL { get; protected set; }

		protected virtual void SupportCalculate(SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM)
		{
			// Runs before the HaveSupports check, so SelfSupportDistanceUM is set even for
			// profiles without supports. The interface percentage is clamped between two
			// configured bounds before it scales the perimeter width.
			var interfaceMultiply = Math.Clamp(GetSupportPercentInterface(), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(2));
			// The result is Inset0EWUM times the clamped factor, rounded to a whole micrometre
			// with a configured midpoint mode, then truncated to int.
			SelfSupportDistanceUM = (int)Math.Round(interfaceMultiply * Inset0EWUM, (MidpointRounding)ConstantProvider.GetConstant(3));

			// Without supports, every support width and per-millimetre value below keeps its
			// previous value, which is 0 on a freshly constructed object.
			if (!HaveSupports)
				return;

			var extruderPTotal = Coalesce.FirstNotNull(supportSEM);

			PlasticTotal oneSupportPlasticTotal;
			PlasticTotal oneSupportInterfacePlasticTotal;
			ExtruderPTotal extruderPInterfTotal;

			oneSupportPlasticTotal = Coalesce.FirstPlastic(supportSEM);
			// The interface uses its own extruder set, so its width and material can differ from
			// the regular support's.
			extruderPInterfTotal = Coalesce.FirstNotNull(supportInterfaceSEM);
			oneSupportInterfacePlasticTotal = Coalesce.FirstPlastic(supportInterfaceSEM);
			SupportEWUMRegular = Converter.ToEWUM(SupportRegularEWRatio, Convert.ToDouble(extruderPTotal.EWUM));
			SupportEWUMInterface = Converter.ToEWUM(SupportInterfaceEWRatio, Convert.ToDouble(extruderPInterfTotal.EWUM));
			// The first-layer support width is derived from the regular width, so the regular
			// width must be computed first.
			SupportEWUMFL = Converter.FirstLayerEWUM(FirstLayerMultiply, SupportEWUMRegular);
			SupportExtrusionFilamentPerMMFL = Converter.FilamentPerMM(LayerHeightMM, Convert.ToDouble(oneSupportPlasticTotal.Weight),
				oneSupportPlasticTotal.DForFilamentLength * ExtrusionMultiplier, SupportEWUMFL);
			SupportExtrusionFilamentThickPerMM = Converter.FilamentPerMM(Convert.ToDouble(LayerThickness) / FirstLayerDivisor,
				Convert.ToDouble(oneSupportPlasticTotal.Weight),
				oneSupportPlasticTotal.DForFilamentLength * SupportExtrusionMultiplier, SupportEWUMRegular);
			// The thin-line amount uses the support-specific divisor only when SupportLayersCount
			// differs from the configured constant. Otherwise it uses the general first-layer
			// divisor, which makes it equal to the thick-line amount.
			if (SupportLayersCount != ConstantProvider.GetConstant(0))
			{
				SupportExtrusionFilamentThinPerMM = Converter.FilamentPerMM(Convert.ToDouble(LayerThickness) / SupportFirstLayerDivisor,
					Convert.ToDouble(oneSupportPlasticTotal.Weight),
					oneSupportPlasticTotal.DForFilamentLength * SupportExtrusionMultiplier, SupportEWUMRegular);
			}
			else
			{
				SupportExtrusionFilamentThinPerMM = Converter.FilamentPerMM(Convert.ToDouble(LayerThickness) / FirstLayerDivisor,
					Convert.ToDouble(oneSupportPlasticTotal.Weight),
					oneSupportPlasticTotal.DForFilamentLength * SupportExtrusionMultiplier, SupportEWUMRegular);
			}
			SupportExtrusionFilamentInterfacePerMM = Converter.FilamentPerMM(Convert.ToDouble(LayerThickness) / FirstLayerDivisor,
				Convert.ToDouble(oneSupportInterfacePlasticTotal.Weight),
				oneSupportInterfacePlasticTotal.DForFilamentLength * SupportInterfaceExtrusionMultiplier, SupportEWUMInterface);
		}

		#endregion

		/// <summary>Параметр отвечает за ЭРШ Пластикового Периметра - различается на первом слое.</summary>
		public virtual int GetEWUMInset0(int layerIndex)
		{
			// The widened first-layer width applies only on layer 0 and only when the current
			// layup rule has more layers than the configured threshold. Every other case returns
			// the regular width.
			if (layerIndex != 0 || _layupRule[_layupRule.DBIndex].LayersCount <= ConstantProvider.GetConstant(3))
				return Inset0EWUM;
			return Inset0EWUMFL;
		}

		/// <summary>Параметр отвечает за ЭРШ для Ферма пластиков - различается на первом слое.</summary>
		public virtual int GetInsetXPlasticEWUM(int layerIndex)
		{
			// Same rule as GetEWUMInset0, written as two early returns.
			if (layerIndex != 0)
				return InsetXPEWUM;
			if (_layupRule[_layupRule.DBIndex].LayersCount <= ConstantProvider.GetConstant(3))
				return InsetXPEWUM;
			return InsetXPEWUMFL;
		}

		/// <summary>Параметр отвечает за направление штриховки нависающего инфилла.</summary>
		public virtual double GetOverhangInfillAngle()
		{
			// With supports disabled, overhang infill is hatched at an angle offset by a constant
			// from the normal infill angle. With supports enabled, the normal angle is kept.
			if (!SupportsEnabled)
				return InfillAngleDegrees + ConstantProvider.NumericConstants(108);
			return InfillAngleDegrees;
		}

		/// <summary>Параметр отвечает за ЭРШ для ПЛАСТИКОВОГО сплошного ИНФИЛЛА - различается на первом слое.</summary>
		public virtual int GetInfillPSolidEWUM(int layerIndex)
		{
			// Same rule as GetEWUMInset0, applied to solid plastic infill.
			if (layerIndex != 0 || _layupRule[_layupRule.DBIndex].LayersCount <= ConstantProvider.GetConstant(3))
				return InfillPSolidEWUM;
			return InfillPSolidEWUMFL;
		}
	}
}
