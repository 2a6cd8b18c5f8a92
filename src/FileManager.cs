using UnityEngine;
using System.IO;
using System;

public class FileManager  
{
	
	/// <summary>
	/// 폴더 내에 있는 모든파일배열
	/// </summary>
	public  FileInfo[] check_files;
	
	/// <summary>
	/// 새로운 폴더를 만든다(폴더패스 기능).
	/// </summary>
	/// <returns>
	/// 중복은 false, 생성성공하면 true.
	/// </returns>
	/// <param name='folder_path'>
	/// 폴더 경로.
	/// </param>
	public bool make_new_folder(string folder_path)
	{
		MonoBehaviour.print(folder_path);
		String path = folder_path;
		DirectoryInfo dirPath = new DirectoryInfo(path);
		if (dirPath.Exists == true) { return true; }
		try 
		{
		    dirPath.Create();
	    	return true;
		}
		catch (System.Exception)
		{
			return false;
		}	
	}
	
	/// <summary>
	/// 새로운 폴더를 만든다(폴더명 기능).
	/// </summary>
	/// <returns>
	/// 만약 중복이면 false, 생성성공하면 true.
	/// </returns>
	/// <param name='path'>
	/// 폴더생성주소.
	/// </param>
	/// <param name='folder_name'>
	/// 폴더명.
	/// </param>
	public bool make_new_folder(string path,string folder_name)
	{
		path = path + "/" + folder_name;
		
		DirectoryInfo dirPath = new DirectoryInfo(path);
		if (dirPath.Exists == true) 
		{
			return true; 
		}
		try 
		{
		    dirPath.Create();
	    	return true;
		}
		catch (System.Exception)
		{
			return false;
		}			
	}
	
	/// <summary>
	/// 폴더내에 파일 갯수 반환
	/// </summary>
	/// <returns>
	/// 폴더내에 파일 갯수
	/// </returns>
	/// <param name='dir_name'>
	/// 확인하고자 하는폴더주소.
	/// </param>
	public int get_file_num(string dir_name)
	{
		DirectoryInfo dir = new DirectoryInfo(dir_name);
        FileInfo[] info = dir.GetFiles();
		return info.Length;
	}
	
	/// <summary>
	/// 입력된 폴더 내에 있는 모든파일을 삭제
	/// </summary>
	/// <param name='dir_name'>
	/// 폴더주소.
	/// </param>
	public void Delete_all_files(string dir_name)
	{
		DirectoryInfo dir = new DirectoryInfo(dir_name);
        FileInfo[] info = dir.GetFiles();
		for (int i = 0; i < info.Length; i++)
		{
			info[i].Delete();
		}
	}
	
	/// <summary>
	/// 입력된 폴더 안의 모든파일을 배열에 넣음
	/// </summary>
	/// <param name='dir_name'>
	/// 폴더주소.
	/// </param>
	public void ScanFolder(string dir_name)
	{
		DirectoryInfo dir = new DirectoryInfo(dir_name);
        check_files = dir.GetFiles();
	}
	
	/// <summary>
	/// 스캔된 파일중에서 해당되는 파일명이 있는지 bool로 체크
	/// </summary>
	/// <param name='file_name'>
	/// 파일 이름.
	/// </param>
	/// <param name='upperfolder'>
	/// 상위폴더 주소. 그 안에파일명이있는지 체크..
	/// </param>
	public bool check_Is_exist(string file_name, string upperfolder)
	{
		for (int i = 0; i < check_files.Length; i++)
		{
			if (file_name == check_files[i].Name)
			{
				FileInfo check_size = new FileInfo(upperfolder + "/" + file_name);
				
				if (check_size.Length > 0)
				{
					return true;
				}			
				else
				{
					return false;					
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 스캔된 파일중에서 해당되는 파일명이 있으면 상위폴더까지 나온 주소를 반환한다.
	/// </summary>
	/// <returns>
	/// 상위폴더까지 나온 주소: 없으면 빈문자열
	/// </returns>
	/// <param name='file_name'>
	/// 확인하고자하는 파일명
	/// </param>
	public string check_exist_file(string file_name)
	{
		for (int i = 0; i < check_files.Length; i++)
		{
			if (file_name == check_files[i].Name)
			{
				
				return check_files[i].FullName;
				
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// 폴더내에 있는 모든파일의 사이즈가 몇 메가인지 반환.
	/// </summary>
	/// <returns>
	/// The MB_ all file size.
	/// </returns>
	/// <param name='dir_name'>
	/// 폴더 이름.
	/// </param>
	public int CheckMB_All_fileSize(string dir_name)
	{
		ScanFolder(dir_name);
		
		long size = 0;
		
		for (int i = 0; i < check_files.Length; i++)
		{
			size += check_files[i].Length;
		}
		
		return (int)(size/1024/1024);
	}
	
}
