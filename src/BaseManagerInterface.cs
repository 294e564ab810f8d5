/*
 * Declares IControlBase, which reports a control's name, and ManagerInterface, a disposable
 * manager with an Initialize step.
 */
using System;

public interface IControlBase
{
    string GetControlName();
}

public interface ManagerInterface : IDisposable
{
    void Initialize();
}
