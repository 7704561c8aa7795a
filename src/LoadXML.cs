using System;
using System.IO;
using System.Xml;
using UnityEngine;

public class LoadXML : MonoBehaviour {
	// Where the promotion links to, from promo.xml beside the game.
	public static string imgLinkTo;

	void Start()
	{
		XmlDocument xml = new XmlDocument();
		xml.Load(Path.Combine(AppContext.BaseDirectory, "promo.xml"));
		imgLinkTo = xml.SelectSingleNode("//link").InnerText;
	}
}
