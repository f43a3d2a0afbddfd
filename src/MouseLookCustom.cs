/// <summary>
/// The builder camera's mouse look for free flight; ArmyBuilderCameraHandler turns it on and off.
/// </summary>
public class MouseLookCustom : MouseLook { }
