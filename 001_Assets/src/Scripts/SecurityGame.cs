/*
 * Encrypts and decrypts files with DES and encrypts strings with Triple DES to Base64, using keys
 * given as ASCII strings; two public static key strings are provided for callers.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class SecurityGame {
	public static string secretKey = "files???";
	public static string secretKeyTdes = "kokoro#scores@selbevel!!";
	
	/// <summary>
	/// The key's ASCII bytes serve as both key and IV, so they must come to exactly 8 bytes or
	/// setting Key throws. The whole input file is read into memory and encrypted with the
	/// provider's default mode and padding, and closing the CryptoStream writes the final padded
	/// block before the files close.
	/// </summary>
	public static void EncryptFile(string sInputFilename,  string sOutputFilename,  string sKey){
		FileStream fsInput;
		FileStream fsEncrypted;
		
		fsInput = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
		fsEncrypted = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);
		
		DESCryptoServiceProvider DES;
		DES = new DESCryptoServiceProvider();
		DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
		DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
		ICryptoTransform desencrypt = DES.CreateEncryptor();
		CryptoStream cryptostream = new CryptoStream(fsEncrypted, desencrypt, CryptoStreamMode.Write);
		
		byte[] bytearrayinput = new byte[fsInput.Length];
		fsInput.Read(bytearrayinput, 0, bytearrayinput.Length);
		cryptostream.Write(bytearrayinput, 0, bytearrayinput.Length);
		cryptostream.Close();
		
		fsInput.Close();
		fsEncrypted.Close();
	}
	
	/// <summary>
	/// Needs the same key that EncryptFile used. The decrypted bytes are read back through a
	/// StreamReader and written out as text, so this handles text content, not arbitrary binary.
	/// </summary>
	public static void DecryptFile(string sInputFilename, string sOutputFilename, string sKey){
		DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
		
		DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
		DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
		
		FileStream fsread = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
		ICryptoTransform desdecrypt = DES.CreateDecryptor();
		
		CryptoStream cryptostreamDecr = new CryptoStream(fsread, desdecrypt, CryptoStreamMode.Read);
		
		StreamWriter fsDecrypted = new StreamWriter(sOutputFilename);
		fsDecrypted.Write(new StreamReader(cryptostreamDecr).ReadToEnd());
		fsDecrypted.Flush();
		fsDecrypted.Close();
		
		fsread.Close();
		fsread.Dispose();
	}
	
	// Triple DES counterpart of the DES methods, for a string: the key (24 ASCII bytes) and its first 8 bytes as IV; the result in Base64.
	public static string TDES(string sText, string sKey){
		TripleDESCryptoServiceProvider TDES = new TripleDESCryptoServiceProvider();
		// sKey must have at least 8 characters for the Substring, and its ASCII bytes must come to
		// a valid Triple DES key length of 16 or 24 bytes.
		TDES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
		TDES.IV = ASCIIEncoding.ASCII.GetBytes(sKey.Substring(0, 8));
		ICryptoTransform tdesencrypt = TDES.CreateEncryptor();
		byte[] bytearrayinput = Encoding.UTF8.GetBytes(sText);
		return System.Convert.ToBase64String(tdesencrypt.TransformFinalBlock(bytearrayinput, 0, bytearrayinput.Length));
	}
}
