/*
 * Defines the base for tables filled from a data file, and DSFile, the sequential reader they
 * consume. DSFile copies the file's bytes and keeps one cursor. Each Read call decodes a value at
 * that cursor using BitConverter, in the platform's byte order, and then advances by the value's
 * size. Fields must therefore be read in exactly the order they were written.
 */
using System;
using System.Text;

public abstract class cTBL_Base
{
	public string strKey { get; set; }
	public string DSName { get; set; }
	public string CSName { get; set; }
	
	static public string g_strKey { get; set; }
	
	public abstract void LoadSync(DSFile _ds);
}

public class DSFile
{			
	private byte[] byTempArray;
	
	private int iFileOffset =0;	// 파일의 현재 위치
	private int iFileSize = 0;	// 파일의 크기
	
	public string dsName = System.String.Empty;
	
	/// <summary>
	/// Copies the bytes, so later changes to the caller's array do not affect reading.
	/// </summary>
	public DSFile(byte[] bytes)
	{
		iFileSize = bytes.Length;
		byTempArray = new byte[iFileSize];
		
		for(int i = 0; i < iFileSize; i++ )
		{
			byTempArray[i] = bytes[i];
		}
		
		iFileOffset = 0;
	}
	
	//바이너리 배열 읽기
	public void ReadBinary(out byte[] result, int length)
	{
		result = new byte[length];
		
		// BlockCopy throws if the requested length runs past the end of the data.
		Buffer.BlockCopy(byTempArray, iFileOffset, result ,0, length);
		iFileOffset += length;
	}
	
	//bool 변수 읽기
	public void ReadBool(out bool isResult)
	{
		isResult = false;
		isResult = BitConverter.ToBoolean(byTempArray, iFileOffset);
		iFileOffset += sizeof(bool);
	}

	//int16 변수 읽기
	public void ReadShort(out short iResult)
	{
		iResult = 0;
		iResult = BitConverter.ToInt16(byTempArray, iFileOffset);
		iFileOffset += 2;
	}
	
	//int 변수 읽기
	public void ReadNumber(out int iResult)
	{
		iResult =0;
		iResult = BitConverter.ToInt32(byTempArray, iFileOffset);
		iFileOffset += 4;
	}
	
	//int64 변수 읽기
	public void ReadNumber64(out long iResult)
	{
		iResult = 0;
		iResult = BitConverter.ToInt64(byTempArray, iFileOffset);
		iFileOffset += 8;	
	}
	
	//float 변수읽기
	public void ReadFloat(out float fResult)
	{
		fResult = 0;
		fResult = BitConverter.ToSingle(byTempArray, iFileOffset);
		iFileOffset += 4;
	}

	//double 변수읽기
	public void ReadDouble(out double fResult)
	{
		fResult = 0;
		fResult = BitConverter.ToDouble(byTempArray, iFileOffset);
		iFileOffset += 8;
	}
	
	//string 변수 읽기
	public void ReadString(out string pString)
	{
		pString = string.Empty;
		
		//short 만큼 읽기
		short iLenth = BitConverter.ToInt16(byTempArray, iFileOffset);
		iFileOffset += 2;
		
		//길이가 1 이상인 문자열의 경우
		if(iLenth>0)
		{
			string []output = Encoding.UTF8.GetString(byTempArray, iFileOffset, iLenth).Split
				(new char[1]{'\0'},StringSplitOptions.RemoveEmptyEntries);
			iFileOffset += iLenth;
			
			if(output.Length>0) 
				pString = output[0];
		}
	}
}
