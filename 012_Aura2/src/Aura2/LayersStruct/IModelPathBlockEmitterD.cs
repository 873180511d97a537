/*
 * Emits model moves and travels using ModelPathPointD positions, exposed through the
 * CurrentPositionMM property. Each call takes the current position by ref, so it may change it.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct
{
    namespace PPBlocksCollection
    {
        public interface IModelPathBlockEmitterD
        {
            ModelPathPointD CurrentPositionMM { get; }
            void AddModelMove(ISEMPPPlastic slot, ModelPathSegmentD segment, double extrusionDeltaPlastic,
                double speed, ref ModelPathPointD currentPosition, double nominalLineWidthMM, double nominalLineHeightMM);
            /// <summary>
            /// Travel takes an ISEMPP slot rather than ISEMPPPlastic, a doZHop switch, and an
            /// optional XY speed that stays null when omitted.
            /// </summary>
            void AddModelTravel(ISEMPP slot, ModelPathPointD endPoint, bool doZHop,
                ref ModelPathPointD currentPosition, int? travelSpeedXY = null);
        }
    }
}
