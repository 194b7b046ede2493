/*
 * Declares a single UpdateMe method that implementers expose for a caller to drive.
 */
using UnityEngine;

public interface IUpdatable
{
    void UpdateMe();
}
