/*
 * Assigns each message kind a fixed integer code. Most codes are single bits, while MTB_Message,
 * MTB_Info, MAC_HIGH and MAC_REQ each set two; for example, MAC_HIGH 0x201 is MAC_LOW 0x200 plus
 * bit 0x001.
 */
using System.Windows.Forms;

using CZCANSRVLib;

namespace ZENLELIO.MTB.MTBMonitor
{    
    public enum MessageType
    {
        CZCom_MessageType_CAN11 = 0x00000001,
        CZCom_MessageType_CAN29 = 0x00000002,
        CZCom_MessageType_String = 0x00000004,
        CZCom_MessageType_Palm = 0x00000008,    
        CZCom_MessageType_HID = 0x00000010,    
        MTB_Message = 0x00000011,    
        MTB_Info = 0x00000012,   
        CZCom_MessageType_MAC_6000 = 0x00000400,   
        CZCom_MessageType_MAC_HIGH = 0x00000201,    
        CZCom_MessageType_MAC_LOW = 0x00000200,
        CZCom_MessageType_MAC_REQ = 0x00000202,
        CzCom_MessageType_Raw = 0x00000020
    }
}
