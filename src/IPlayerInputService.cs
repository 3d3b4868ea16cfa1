/// <summary>
/// A contract exposing one PlayerInput, whose Player actions Host.Perform triggers.
/// </summary>
public interface IPlayerInputService {
    PlayerInput PlayerInput { get; }
}
