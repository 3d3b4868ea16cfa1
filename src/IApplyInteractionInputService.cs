/*
 * A contract with one event that takes no arguments, OnApplyInteraction.
 */
using System;
public interface IApplyInteractionInputService {
    event Action OnApplyInteraction;
}
