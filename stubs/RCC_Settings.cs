// Stand-in for RCC_Settings, the settings of the vehicle-controller asset: it only holds the controller type.
public class RCC_Settings
{
	public enum ControllerType { Keyboard, Mobile }

	public static RCC_Settings instance = new RCC_Settings ();

	public ControllerType controllerType;
}
