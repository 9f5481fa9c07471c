using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

/// <summary>
/// class defining the variables that can be tested here and saved
/// </summary>
public class EventVariables : MonoBehaviour
{	
	/////////
	// API //
	/////////
	public bool isDisplayingSetup
	{
		get
		{
			return showSetup;	
		}
	}
		
		
	/// <summary>
	/// Affects variables from the Setup cache file
	/// </summary>	
	internal void AffectVariables( int indexSetup )
	{
		// Remembers the chosen setup index. Callers must pass an index below listSetups.Count.
		indexCurrSetup	= indexSetup;
				
		// Only public instance members declared on this class are matched by name against the
		// setup's variables. Members that have no entry keep their current values.
		MemberInfo[] members = this.GetType ().GetMembers (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		
		//////////////////////////////////////
		// Forearch public variabl of Child //
		//////////////////////////////////////
		foreach( MemberInfo member in members )
		{
			Variable variable;
			
			if( listSetups.Count > 0 )
			{
				// If found the variable into the dictionary
				if( listSetups[ indexSetup ].dicoVariables.TryGetValue( member.Name, out variable ) )
				{
					// Set the field of the child
					GetType().InvokeMember( variable.name, BindingFlags.SetField | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, this, new object[]{variable.value} );
				}
			}
		}
	}	
	
	/// <summary>
	/// Saves a cache setup file.
	/// </summary>	
	internal void SaveSetup( int indexSetup )
	{		
		XmlWriterSettings settings = new XmlWriterSettings ();
		
		// ASCII output with no declaration, in the same shape that LoadSetup reads back.
		settings.Encoding 			= System.Text.Encoding.ASCII;
		settings.OmitXmlDeclaration = true;
		settings.Indent 			= true;
		settings.IndentChars 		= "    "; // 4 whitespaces
		
		using( XmlWriter writer = XmlWriter.Create ( SetupFileName( indexSetup ) , settings))
		{
			writer.WriteStartElement( "EVENTVARIABLES" );
			writer.WriteAttributeString( "name", eventName );
			
			// For each variables of the dictionary
			foreach( KeyValuePair< string, Variable > node in listSetups[ indexSetup ].dicoVariables )
			{
				writer.WriteStartElement( node.Value.name );
				// Floats are written and parsed with dot decimals, as in the default setup asset,
				// whatever the device's culture.
				writer.WriteAttributeString( "min", node.Value.min.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
				writer.WriteAttributeString( "max", node.Value.max.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
				writer.WriteAttributeString( "value", node.Value.value.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
				writer.WriteEndElement();
			}
			
			writer.WriteEndElement();
			
			writer.Flush ();
		}
		
		listSetups[ indexSetup ].setupNotSavedYet = false;
	}

	/// <summary>
	/// Loads a cache setup file.
	/// </summary>
	internal void LoadSetup( int indexSetup )
	{
		XmlDocument xmldoc = new XmlDocument ();
		xmldoc.XmlResolver = null;
		xmldoc.Load( SetupFileName( indexSetup ) );
				
		// The dictionary is cleared first so that a reload replaces old entries. A repeated
		// element name in the file makes Add throw.
		listSetups[ indexSetup ].dicoVariables.Clear();
		
		
		// ROOT //
		//////////
		XmlNode nodeRoot = xmldoc.FirstChild;
		
		foreach (XmlNode node in nodeRoot.ChildNodes)
		{			
			// Add Variable(s) within the dictionary for this setup
			listSetups[ indexSetup ].dicoVariables.Add( node.Name, new Variable( node.Name,
																				 float.Parse( node.Attributes[ "min" ].Value, System.Globalization.CultureInfo.InvariantCulture ),
																				 float.Parse( node.Attributes[ "max" ].Value, System.Globalization.CultureInfo.InvariantCulture ),
																				 float.Parse( node.Attributes[ "value" ].Value, System.Globalization.CultureInfo.InvariantCulture )
																				) );
		}
		
		listSetups[ indexSetup ].setupNotSavedYet = false;
	}
	
	/// <summary>
	/// Returns the name of the cache file handling the setup file
	/// </summary>
	private string SetupFileName( int indexSetup )
	{
		// One file per setup, numbered from 1. Example: index 0 gives "<eventName>_Setup_1.xml".
		return Application.persistentDataPath + "/" + eventName + "_Setup_" + ( indexSetup + 1 ) + ".xml" ;
	}
	
	/// <summary>
	/// Inits the cache setup file depending on variables changed into the inspector AND loads it an setup file list
	/// </summary>
	internal void InitSetups()
	{
		// Rebuilds exactly nSetups entries. Existing files are kept; only missing ones are filled
		// from the default asset.
		listSetups.Clear();
		
		// Forearch setup
		for( int i = 0; i < nSetups; ++i )
		{
			listSetups.Add( new Setup() );

			string name = SetupFileName( i );
			
			// Test if cache setup file exists
			if( !System.IO.File.Exists( name ) )
			{
				// Create a new file
				System.IO.File.WriteAllText( name, setupXMLdefault.text );
			}
			
			// Load all setups
			LoadSetup( i );
		}
	}
	
	[System.Serializable]
	public class Setup
	{
		public bool								setupNotSavedYet;
		public Dictionary<string, Variable>		dicoVariables = new Dictionary<string, Variable>();
	}
	
	public class Variable
	{
		public string	name;
		public float	value;
		public float	min;
		public float	max;

		public Variable( string name, float min, float max, float value)
		{
			this.name 		= name;
			this.min		= min;
			this.max		= max;
			this.value		= value;
		}
	}
	
	//////////////
	public static EventVariables	manager;
	
	public string			eventName;
	public int				nSetups;
	public TextAsset		setupXMLdefault;
	
	public GUIStyle 		guiStyleAreas;
	public GUIStyle 		guiStyleTextes;
	public GUIStyle 		guiStyleRedText;	
	public GUISkin 			guiSkinScrollView;
	////////////////////////
	
	internal void awake()
	{
		if( !manager )
		{
			manager = this;	
		}
	}
	
	private int 	indexCurrSetup;
	private int 	indexCopySetup;
	
	private bool	showSetup;
	
	public List< Setup >		listSetups = new List<Setup>();
	
	private	Vector2				scrollViewPosition = Vector2.zero;
}
