<%@ Page Language="C#" AutoEventWireup="false" Inherits="resize" %>
