/*
 * A contract with one event that takes no arguments, OnRestartInteraction.
 */
using System;
public interface IRestartInteractionInputService {
    event Action OnRestartInteraction;
}
