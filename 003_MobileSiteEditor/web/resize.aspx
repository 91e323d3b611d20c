<%@ Page Language="C#" Inherits="resize" %>
