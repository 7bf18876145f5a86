/*
 * Numbers the inverter-side parameters consecutively from 1 to 21 in three blocks: per-phase
 * offsets, per-phase gradients and per-phase total outputs. Each block is ordered first by
 * quantity and then by phase L1 to L3.
 */
using System;

namespace de.torrenix.communication.protocol.nt
{
    /// <summary>
    /// dieses Enum enthält alle inverterseitigen Parameter. 
    /// Der laufende Index in der Kompilierung wird hier verwendet.
    /// </summary>
    public enum INVERTER_PARAMETER
    {
        //Offset-Daten
        OFFSET_UDC_L1 = 1,
        /// <summary>
        /// Within a quantity, each phase follows the L1 value in steps of one; for example,
        /// OFFSET_UAC_L2 is 7 + 1 = 8.
        /// </summary>
        OFFSET_UDC_L2                   =   2,
        OFFSET_UDC_L3                   =   3,
        OFFSET_IDC_L1                   =   4,
        OFFSET_IDC_L2                   =   5,
        OFFSET_IDC_L3                   =   6,
        OFFSET_UAC_L1                   =   7,
        OFFSET_UAC_L2                   =   8,
        OFFSET_UAC_L3                   =   9,
        OFFSET_CONVERTER_L1             =   10,
        OFFSET_CONVERTER_L2             =   11,
        OFFSET_CONVERTER_L3             =   12,

        //Gradienten-Daten
        GRADIENT_UDC_L1                 =   13,
        /// <summary>
        /// Gradients cover only UDC and IDC, so this block holds six values, 13 to 18.
        /// </summary>
        GRADIENT_UDC_L2                 =   14,
        GRADIENT_UDC_L3                 =   15,
        GRADIENT_IDC_L1                 =   16,
        GRADIENT_IDC_L2                 =   17,
        GRADIENT_IDC_L3                 =   18,

        //real aktuelle Werte
        TOTAL_OUTPUT_L1                 =   19,
        TOTAL_OUTPUT_L2                 =   20,
        TOTAL_OUTPUT_L3                 =   21,
    }
}
