/*
 * Checks whether the device model contains any name from a fixed model list; Get_iPhone4SDevice
 * returns false.
 */
using UnityEngine;

static class Util_DevieceSetting {
    public static bool Get_InputproblemDevice() {
        string this_device_model = SystemInfo.deviceModel;
        string[] model_list = new string[]{
            "MB860",
            "MB861",
            "PG32130",
            "MB525",
            "BC1300",
            "LT18i",     
            "SU660",     
            "A770"

        };
        bool result = false;
        for (int i = 0; i < model_list.Length; ++i) {
            // Contains is an ordinal, case-sensitive substring test, so a longer model name that
            // includes an entry also matches.
            if (this_device_model.Contains(model_list[i])) {
                result = true;
                break;
            }
        }
        return result;
    }

    public static bool Get_iPhone4SDevice() {      
        return false;
    }  
}
