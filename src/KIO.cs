/*
 * Base for readers and writers: an IO type tag plus a version parser.
 */
using UnityEngine;

public abstract class KIO
{
    public virtual KEnumIOType kIOType { get { return KEnumIOType.K_IO; } }
    protected KIO()
    {
    }

    public int GetVersionCode(string filename)
    {
        string []strLegth = filename.Split('.');
        string strVs = strLegth[strLegth.Length - 1];
        int vs = 0;
        // "map.3" gives 3, and a non-numeric last segment such as "txt" leaves 0.
        int.TryParse(strVs, out vs);
        return vs;
    }
}
