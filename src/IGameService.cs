/// <summary>
/// Marks a class that the ServiceLocator holds.
/// </summary>
public interface IGameService {
}
