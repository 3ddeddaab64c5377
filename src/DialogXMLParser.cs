/*
 * XmlSerializer classes for a <DialogData> document, one Dialog per <Dialog> element.
 */
using System.Xml.Serialization;


[XmlRoot("DialogData")]
public class DialogData{
	[XmlElement("Dialog")]
	public Dialog[] dialogs;
}
	
public class Dialog{
	public string id;
	public int position;
	public string name;
	public string dialog;
	public string image;
	public string nextNode;
}
