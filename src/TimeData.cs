/*
 * Holds a static table of sixty float values, read by index.
 */
using UnityEngine;

public class TimeData   {

    /// <summary>
    /// Indexed 0 to 59, as the trailing comments mark; entry 0 is 0 and only entry 53 is
    /// fractional. An index below 0 or above 59 throws IndexOutOfRangeException. Inside this class
    /// the field name hides UnityEngine.Time, so engine time there would need its full name.
    /// </summary>
    public static float[] Time = new float[]
    {
        0,      //0
        20,     //1
        15,     //2
        8,      //3 
        8,      //4  
        8,      //5  
        8,      //6  
        8,      //7  
        15,     //8  
        8,      //9
        12,     //10
        18,     //11
        5,      //12
        10,     //13 
        6,      //14 
        15,     //15 
        15,     //16
        23,     //17
        6,      //18
        10,     //19
        3,      //20
        15,     //21  
        8,      //22  
        8,      //23
        15,     //24
        3,      //25
        8,      //26
        17,     //27 
        17,     //28
        12,     //29
        70,     //30
        10,     //31 
        8,      //32  
        11,     //33  
        15,     //34  
        40,     //35
        10,     //36
        15,     //37
        8,      //38  
        8,      //39  
        12,     //40
        22,     //41
        5,      //42  
        11,     //43  
        40,     //44
        15,     //45  
        8,      //46  
        6,      //47  
        6,      //48
        3,      //49
        38,     //50
        3,      //51
        12,     //52
        22.5f   ,      //53  
        8,      //54  
        15,     //55
        3,      //56
        9,      //57
        40,     //58
        10,     //59
    };
}
