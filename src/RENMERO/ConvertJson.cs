/*
 * Serializes any object to a JSON string through LitJson's JsonMapper.
 */
using LitJson;

namespace RENMERO
{
    public static class ConvertJson
    {
        public static string ToJson(object obj)
        {
            return JsonMapper.ToJson(obj);
        }
    }
}
