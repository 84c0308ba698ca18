/*
 * Lists scene identifiers with values taken from declaration order; None is first, so an unset
 * Scenes value holds None (0) and MainMenu is 1.
 */
namespace OBTAVEL
{
    public enum Scenes
    {
        None,
        
        MainMenu,

        RateMeScene,
        PurchaseMe,

        HomeADSBox,
        NewAdsDemo,
        NotifyTest,
        PopularTestLight,

        Sample,

        Lift,
        Corridor,
        Oculist,
        Cabinet,

		CheckEyes,
        DripEyes,
		OculistCabinet,
        ChooiceContactLenses,
        EyesDilator,
        EyesDilatorDelete,

		CyberneticEye,
		Daltonism,
		CyberneticEye4_3,
		BlurSymbol,

		WaitingRoom,

    }
}
