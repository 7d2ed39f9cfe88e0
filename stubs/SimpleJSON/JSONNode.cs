// Stand-in for SimpleJSON's JSONNode: parsing is handed on to Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        JToken token;

        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode { token = JToken.Parse(aJSON) };
        }

        public override string ToString()
        {
            return token.ToString(Formatting.None);
        }
    }
}
