/*
 * Read-only description of one way to obtain a tool: its ID, function model ID and name, aim ID,
 * chapter name and required grade.
 */
using UnityEngine;

public class ToolGetWaysInfo
{
	private int getWayId;
	private int functionModelId;
	private int aimId;
	private string functionModelName;
	private string chapterChildName;
	private int grade;
	
	public ToolGetWaysInfo ()
	{
		// default constructor
	}
	/// <summary>
	/// The only place fields are set; the default constructor leaves the ints zero and the strings
	/// null.
	/// </summary>
	public ToolGetWaysInfo (int getWayId, int functionModelId, int aimId, string functionModelName, string  chapterChildName,int grade)
	{
			this.getWayId = getWayId;
			this.functionModelId = functionModelId;
			this.aimId = aimId;
			this.functionModelName = functionModelName;
			this.chapterChildName = chapterChildName; 
			this.grade = grade;
	}
	
	public int ToolGetWayId
	{
		get
		{
			return getWayId;
		}
	}
	
	public int FunctionModelId
	{
		get
		{
			return functionModelId;
		}
	}
	
	public int AimId
	{
		get
		{
			return aimId;
		}
	}
	
	public string FunctionModelName
	{
		get
		{
			return functionModelName;
		}
	}
	
	public string ChapterChildName
	{
		get
		{
			return chapterChildName;
		}
	}
	
	/// <summary>
	/// Returns the grade passed to the constructor.
	/// </summary>
	public int WayLimitGrade
	{
		get
		{
			return grade;
		}
	}
}
