/*
 * Each read of SkinInfo1 builds a new two-element array of fixed strings.
 */
namespace DevExpress.UserSkins {
	public class PelviRix {
                public PelviRix () {}
                public string[] SkinInfo1 { get { string[] res = new string[2]; res[0] = "PelviRix"; res[1] = "pelvirix."; return res; } }
	}
}
