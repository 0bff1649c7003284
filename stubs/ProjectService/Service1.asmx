<%-- Stand-in for the project exchange server: the web service entry, its code in Service1.asmx.cs (bin/ProjectService.exe). --%>
<%@ WebService Language="C#" Class="ProjectService.Service1, ProjectService" %>
