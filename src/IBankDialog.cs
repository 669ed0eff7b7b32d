/*
 * Contract for two parameterless void methods, Destory and Core, with no state.
 */
using UnityEngine;

public interface IBankDialog
{
    void Destory();

    void Core();
}
