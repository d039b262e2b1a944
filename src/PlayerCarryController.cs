/*
 * Defines one-bit flags for six item kinds, combinable into one byte mask.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Flags]
public enum ItemBitflags : byte {
    None = 0x00,
    Blood = 0x01,
    Book = 0x02,
    Candle = 0x04,
    Eye = 0x08,
    Rat = 0x10,
    Shroom = 0x20,
}
