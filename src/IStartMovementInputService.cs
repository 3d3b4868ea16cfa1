/*
 * A contract with one event that takes no arguments, OnStartMovementInteraction.
 */
using System;
public interface IStartMovementInputService {
    event Action OnStartMovementInteraction;
}
