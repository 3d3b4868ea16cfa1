// Stand-in for TextMesh Pro: a text component that holds its text and draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text { get; set; }
    }
}
