/*
 * This roam controller drops FollowSprite and StopFollow requests and passes every other control
 * type to the base ApplyControl.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// CSimpleAIController
    /// </summary>
    public class CSimpleAIController : CRoamController
    {
        /// <summary>
        /// CSimpleAIController
        /// </summary>
        public CSimpleAIController(CRoamSprite aRoam) : base(aRoam)
        {
        }

        public override void ApplyControl(CControllerBase.E_ControlType eControlType, params object[] arrParams)
        {
            switch (eControlType)
            {
                // Both return and break leave without calling the base, so neither follow control
                // reaches it.
                case CControllerBase.E_ControlType.FollowSprite:
                    return;
                case CControllerBase.E_ControlType.StopFollow:
                    break;
                default:
                    {
                        base.ApplyControl(eControlType, arrParams);
                        break;
                    }
            }
        }
    }
}
