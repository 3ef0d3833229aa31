using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions: acceleration on the gamepad's south button ("X"), freinage on its
/// west button. Each owner builds its own instance and enables it.
/// </summary>
public class PlayerControls
{
    public GameplayActions Gameplay = new GameplayActions();

    public class GameplayActions
    {
        public InputAction acceleration = new InputAction("acceleration", "<Gamepad>/buttonSouth");
        public InputAction freinage = new InputAction("freinage", "<Gamepad>/buttonWest");
    }

    public void Enable()
    {
        Gameplay.acceleration.Enable();
        Gameplay.freinage.Enable();
    }

    public void Disable()
    {
        Gameplay.acceleration.Disable();
        Gameplay.freinage.Disable();
    }
}
