/*
 * Rebuilds an HTML link snippet around a new query parameter. make splits the snippet at its
 * second double quote and at the next two '>' characters. At that split it appends "&vc_url=" plus
 * a percent-encoded target URL, can insert window.status mouse handlers into the tag, and places
 * either link text or an img tag as content. Any snippet that cannot be split this way yields
 * error_text instead of HTML.
 */
using System.Windows.Forms;

namespace vc_link_maker
{
	public class LinkBuilder
	{

		/// <summary>
		/// Starts with a quote that closes the href value; the snippet's own closing quote, kept at
		/// the front of U_Mlink, then closes the onMouseOut attribute.
		/// </summary>
		const string sts_before = "\" onMouseOver=\"window.status='";
		const string sts_after = "'; return true;\" onMouseOut=\"window.status=''";
		const string error_text = "作成失敗(※自由テキストリンクが正常か確認して下さい)";
		/// <summary>
		/// ltype values for make; any value other than txtlink is handled as an image link.
		/// </summary>
		public const int txtlink = 0;
		public const int imglink = 1;

		public string make(int ltype, string ftl,string url,string data,string sts_out)
		{
		bool flg = false;
		string Before_txt = "";
		string U_Mlink = "";
		string After_txt = "";
		string Last_txt = "";
		string f = ftl;
		string convert = "";
		string work;
		string dt;
		string amp = "&";
		int i_num = f.Length;

		// Before_txt stops just before the second quote, e.g. `<a href="p?q=1` from `<a
		// href="p?q=1">T</a>`.
		for(int i = 0 ; i < f.Length ; i++){
			if((flg== true) & (f.Substring(i,1) == "\"")){
				Before_txt = f.Substring(0,i);
				i_num = i;
				break;
			}else if(f.Substring(i,1) == "\""){
				flg = true;
			}
		}

		// With fewer than two quotes i_num keeps the full length, so the snippet is rejected.
		if(i_num >= f.Length) return error_text;

		f = f.Substring(i_num,f.Length - i_num);
		i_num = f.Length;
		
		// U_Mlink runs from that second quote through the first '>', e.g. `">`.
		for(int i = 0 ; i < f.Length ; i++){
			if(f.Substring(i,1) == ">"){
				U_Mlink = f.Substring(0,i + 1);
				i_num = i;
				break;
			}
		}

		if(i_num >= f.Length) return error_text;

		if(sts_out != "") U_Mlink = sts_before + sts_out + sts_after + U_Mlink;

		f = f.Substring(i_num + 1,f.Length - (i_num + 1));
		i_num = f.Length;

		// After_txt is the remaining text up to and including the next '>', e.g. `T</a>`.
		for(int i = 0 ; i < f.Length ; i++){
			if(f.Substring(i,1) == ">"){
				After_txt = f.Substring(0,i + 1);
				i_num = i;
				break;
			}
		}

		if(i_num >= f.Length) return error_text;

		// Last_txt is the final four characters of the text after the opening tag, e.g. `</a>`;
		// with fewer than four, Substring throws and the error text is returned.
		try{
			Last_txt = f.Substring(f.Length - 4,4);
		}catch{
			return error_text;
		}

		// Percent-encodes only the listed characters, in lowercase hex, so `a.b/c` becomes
		// `a%2eb%2fc`; every other character passes through unchanged.
		for(int i = 0 ; i < url.Length ; i++){
			string char_ev = url.Substring(i,1);
			switch (char_ev) 
			{
				case "?" : convert = convert + "%3f";break;
				case "&" : convert = convert + "%26";break;
                case "=" : convert = convert + "%3d";break;
                case ":" : convert = convert + "%3a";break;
                case "/" : convert = convert + "%2f";break;
				case "." : convert = convert + "%2e";break;
				case "%" : convert = convert + "%25";break;
				case "#" : convert = convert + "%23";break;
				case " " : convert = convert + "%20";break;
				case "+" : convert = convert + "%2b";break;
				default  : convert = convert + char_ev;break;
			}	
		}
		
		work = amp + "vc_url=" + convert;
		
		if (ltype != txtlink){
			data = "<img Border=\"0\" Src=\"" + data + "\">";
		}
		
		// Text links add data after After_txt; image links put the img tag before it.
		if (ltype == txtlink){
			dt = Before_txt+work+U_Mlink+After_txt+data+Last_txt;
		}else{
			dt = Before_txt+work+U_Mlink+data+After_txt+Last_txt;
		}
		
		return dt;
	
		}
	}
}
