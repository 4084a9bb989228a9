/*
 * Values are grouped in numeric bands by kind: images start at 1, documents at 21, compressed
 * archives at 41, audio at 101 and video at 201. Member names are the lowercase extensions
 * themselves.
 */
namespace Solvemex.MS.Common.Enums;

public enum eFileExtension
{
    // image extension
    jpg = 1,
    jpeg = 2,
    png = 3,
    bmp = 4,
    gif = 11,

    // document extension
    pdf = 21,
    doc = 22,
    docx = 23,
    xls = 24,
    xlsx = 25,
    ppt= 26,
    pptx = 27,
    pps = 28,
    ppsx = 29,

    // compressed extension
    rar = 41,
    zip = 42,

    //audio extension
    mp3 = 101,
    aac = 102,
    wma = 103,
    wav = 104,
    m4a = 105,
    ogg = 106,
    ogx = 107,

    //video extension
    flv = 201,
    avi = 202,
    wmv = 203,

    mp4 = 204,
    mkv = 205,
    mov = 206,

    html=207
}
