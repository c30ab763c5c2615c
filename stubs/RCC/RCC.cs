// Replacement for the car-controller asset's three parts that the game calls: the mobile control
// mode setting and the bus's gear flags. Driving itself is the host's part.
using UnityEngine;

public static class RCC
{
    public static void SetMobileController(RCC_Settings.MobileController controller)
    {
        RCC_Settings.Instance.mobileController = controller;
    }
}

public class RCC_Settings
{
    public enum MobileController
    {
        TouchScreen,
        SteeringWheel,
    }

    public static RCC_Settings Instance { get; } = new RCC_Settings();

    // The mode the asset's mobile controls read.
    public MobileController mobileController;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool NGear;
    public bool semiAutomaticGear;
}
