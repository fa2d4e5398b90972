/*
 * One second after Start, fills explains with the "end" column of the ReadCsv row whose id is
 * Endings.explain.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndExplain : ReadCsv {
    public Text explains;

	void Start() {
        Invoke("Show",1);
	}

    void Show()
    {
        explains.text=Say(Endings.explain, "end");
    }
    string Say(string id, string name) {
        return GetStringByIdAndName(id, name);
    }

}
