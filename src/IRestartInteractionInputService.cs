using System;
public interface IRestartInteractionInputService {
    event Action OnRestartInteractionInputService;
}
