/*
 * Serializable wrapper over a CPanObject array whose indexer reads and writes elements directly.
 */
using System;
[Serializable]
public class CPanArray
{

    public CPanObject[] pan;

    public CPanObject this[int key]
    {
        get
        {
            return this.pan[key];
        }
        set
        {
            this.pan[key] = value;
        }
    }
}
