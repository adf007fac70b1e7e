<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.index" %>
<%@ Register TagPrefix="uc" TagName="index" Src="PageTemplate/NsoftPage/index.ascx" %>
<uc:index id="index1" runat="server" />
